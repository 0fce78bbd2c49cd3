// The start: does the Unity player's part and no more — makes the blank scene's first object, adds GameStarter,
// runs frames, delivers taps and keys, and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class GamePlayer
{
	// 플레이어가 보낼 수 있는 애니메이션 이벤트 (HeroCollider, TimeWarpKeyCollider)
	private static readonly string[] s_AnimationEvents = { "heroCollider", "timeWarpKeyCollider" };

	/// <summary>
	/// Count of Host.Shown entries already copied into a reply; each Do call appends only the
	/// entries past it, so every recorded line is printed exactly once.
	/// </summary>
	private int m_nShown;

	public bool Quitted { get; private set; }

	/// <summary>
	/// Creates the data folder, then resets Host with it, and only after that reset adds the first
	/// object carrying GameStarter.
	/// </summary>
	public GamePlayer(string dataPath, string serverPath, int seed)
	{
		Directory.CreateDirectory(dataPath);
		Host.Reset(dataPath, serverPath, seed);
		new GameObject("GameStarter").AddComponent<GameStarter>();
	}

	// 한 줄의 명령을 실행하고 화면에 찍을 내용을 돌려준다.
	public string Do(string line)
	{
		StringBuilder sb = new StringBuilder();
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines, and every command after quitting, return an empty reply and skip the Shown
		// flush below.
		if (words.Length == 0 || Quitted)
			return "";
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
		case "tick":
			// With no argument one frame runs; an argument that is not an integer makes int.Parse
			// throw out of Do.
			Host.Frames(arg == "" ? 1 : int.Parse(arg));
			break;
		case "click":
			// A click sends press, release and click at once, in that order, then runs one frame
			// so the handlers' effects appear; objects without these handlers are skipped
			// silently.
			if (Target(arg, sb) is GameObject clicked)
			{
				clicked.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				clicked.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				clicked.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Host.Frame();
			}
			break;
		case "hold":
			// The last space splits the path from the seconds, so the path may contain spaces. The
			// seconds become frames at 60 per second, rounded up: 1.5 gives 90 frames and 0.01
			// gives 1. If there is no space, nothing happens and nothing is printed.
			int cut = arg.LastIndexOf(' ');
			if (cut > 0 && Target(arg.Substring(0, cut), sb) is GameObject held)
			{
				held.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				Host.Frames((int)Math.Ceiling(float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture) * 60));
				held.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				Host.Frame();
			}
			break;
		case "type":
		case "select":
			// PATH may hold spaces ("UI Root (3D)/..."): it is the shortest part before a space that names an object
			int end = arg.IndexOf(' ');
			while (end > 0 && Host.Find(arg.Substring(0, end)) == null)
				end = arg.IndexOf(' ', end + 1);
			// If no prefix before a space names an object, end reaches -1, so the whole argument
			// is taken as the path and the text is empty.
			string[] parts = end > 0 ? new[] { arg.Substring(0, end), arg.Substring(end + 1) } : new[] { arg };
			if (Target(parts[0], sb) is GameObject field)
			{
				string text = parts.Length > 1 ? parts[1] : "";
				if (words[0] == "type")
					field.GetComponent<UIInput>().label.text = text;
				else
					field.GetComponent<UIPopupList>().value = text;
				Host.Frame();
			}
			break;
		case "key":
			// Key names match KeyCode members ignoring case; an unknown name makes Enum.Parse
			// throw.
			Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			Host.Frame();
			break;
		case "send":
			int space = arg.LastIndexOf(' ');
			// Only names listed in s_AnimationEvents may be sent; an argument with no space does
			// nothing and prints nothing.
			if (space > 0 && Array.IndexOf(s_AnimationEvents, arg.Substring(space + 1)) < 0)
				sb.AppendLine("not an animation event: " + arg.Substring(space + 1));
			else if (space > 0 && Target(arg.Substring(0, space), sb) is GameObject receiver)
			{
				receiver.SendMessage(arg.Substring(space + 1), SendMessageOptions.DontRequireReceiver);
				Host.Frame();
			}
			break;
		case "pause":
		case "resume":
			Host.Pause(words[0] == "pause");
			Host.Frame();
			break;
		case "show":
			if (arg == "")
			{
				foreach (GameObject root in Host.Roots)
					Show(root, 0, sb);
			}
			else if (Target(arg, sb) is GameObject shown)
				Show(shown, 0, sb);
			break;
		case "quit":
			Host.Quit();
			Quitted = true;
			break;
		default:
			sb.AppendLine("unknown command: " + words[0]);
			break;
		}
		for (; m_nShown < Host.Shown.Count; m_nShown++)
			sb.AppendLine(Host.Shown[m_nShown]);
		// A quit requested by the game during this command takes effect after that command's Shown
		// lines are flushed, so the reply ends with "quit".
		if (Host.QuitRequested && !Quitted)
		{
			Host.Quit();
			Quitted = true;
		}
		if (Quitted)
			sb.AppendLine("quit");
		return sb.ToString();
	}

	private static GameObject Target(string path, StringBuilder sb)
	{
		GameObject go = Host.Find(path);
		if (go == null)
			sb.AppendLine("no object: " + path);
		return go;
	}

	private static void Show(GameObject go, int depth, StringBuilder sb)
	{
		// Inactive objects are skipped together with their whole subtree; each depth level indents
		// two spaces, labels print in quotes and sprite names in brackets.
		if (!go.activeInHierarchy)
			return;
		sb.Append(' ', depth * 2).Append(go.name);
		foreach (UILabel label in go.GetComponents<UILabel>())
			sb.Append(" \"").Append(label.text).Append('"');
		foreach (UISprite sprite in go.GetComponents<UISprite>())
			sb.Append(" [").Append(sprite.spriteName).Append(']');
		sb.AppendLine();
		for (int i = 0; i < go.transform.childCount; i++)
			Show(go.transform.GetChild(i).gameObject, depth + 1, sb);
	}
}
