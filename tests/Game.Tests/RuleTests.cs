/*
 * Checks Util's number, time and encryption rules and the quest table reader, with no full game
 * start. The reader test writes quest_Info.txt into a throwaway folder that Host.ResourcesPath
 * points at only for that test.
 */
using System.IO;
using UnityEngine;
using Xunit;

// 규칙: 숫자와 시간 표시, 저장 암호화, 테이블 읽기.
public class RuleTests
{
	/// <summary>
	/// 999.9 keeps no fraction and does not round to 1000. 1299 is 1.299 thousand with the tenth
	/// cut, so it prints 1.2A, not 1.3A.
	/// </summary>
	[Theory]
	[InlineData(999.9, "999")]
	[InlineData(1299, "1.2A")]
	public void GoldTextKeepsOneDecimalAndAUnitLetterPerThousand(double gold, string text)
	{
		Assert.Equal(text, Util.DoubleToStringPrint(gold));
	}

	/// <summary>
	/// 59.2 rounds up to a whole minute, 01:00. 3725 is 1 hour, 2 minutes and 5 seconds, so the
	/// hour field appears.
	/// </summary>
	[Theory]
	[InlineData(59.2, "01:00")]
	[InlineData(3725, "1:02:05")]
	public void TimeTextRoundsUpAndShowsHoursPastOne(double seconds, string text)
	{
		Assert.Equal(text, Util.NumberToDate(seconds));
	}

	[Fact]
	public void SavedTextSurvivesEncryptionAndIsNotPlain()
	{
		string saved = Util.EncryptData("gold=1200;gem=3");
		Assert.DoesNotContain("gold", saved);
		Assert.Equal("gold=1200;gem=3", Util.DecryptData(saved));
	}

	static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "knight-rule-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	[Fact]
	public void TableReaderRefusesARepeatedRow()
	{
		string resources = NewFolder();
		Host.Reset(resources);
		Directory.CreateDirectory(Path.Combine(resources, "db"));
		string row = "1|10|1|10|0|100|1000|icon_quest_01";
		// Rows with ids 1 and 2 read fine, and row 2's fourth field, 20, becomes its plusGold.
		File.WriteAllText(Path.Combine(resources, "db", "quest_Info.txt"), row + "\n" + row.Replace("1|10|1|10", "2|10|4|20"));
		string kept = Host.ResourcesPath;
		Host.ResourcesPath = resources;
		try
		{
			DataQuest quests = new DataQuest();
			Assert.True(new DBReaderQuest(quests).Read(null));
			Assert.Equal(20, quests.Get(2).plusGold);

			File.WriteAllText(Path.Combine(resources, "db", "quest_Info.txt"), row + "\n" + row);
			Assert.False(new DBReaderQuest(quests).Read(null));
		}
		finally
		{
			// ResourcesPath is restored in finally, so later tests read their own tables even if
			// an assert fails.
			Host.ResourcesPath = kept;
		}
	}
}
