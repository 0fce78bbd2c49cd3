using System.Collections.Generic;

/// <summary>
/// Quest rows keyed by questNo. Add keeps the first row and returns false on a duplicate number.
/// Get returns null for an unknown number.
/// </summary>
public class DataQuest
{
	Dictionary<int, DataFormQuest> dic = new Dictionary<int, DataFormQuest>();
	public List<DataFormQuest> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormQuest form)
	{
		if (dic.ContainsKey(form.questNo) == true)
			return false;

		dic.Add(form.questNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormQuest Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormQuest> ();
	}
	
	//List로 변환	
	public List<DataFormQuest> ToList()
	{		
		List<DataFormQuest>  list = new List<DataFormQuest>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormQuest> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
