// The host's part: what Unity does around the game's scripts. It loads the named scene, runs 20 ms
// frames, feeds the mouse and keys from standard input and prints what the screen and speakers give.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// The last textbox text, tip and return-box state that Watch saw, so each change is printed
	/// only once.
	/// </summary>
	string shownText, shownTip;
	bool shownReturn;

	public Host(string scene)
	{
		Engine.Reset();
		PlayerPrefs.Reload();
		Steamworks.SteamUserStats.achievements.Clear();
		Steamworks.SteamUserStats.scores.Clear();
		Engine.onLoad = Stage.Build;
		Engine.Load(scene);
		Frame();
	}

	public void Frame()
	{
		Engine.Frame();
		Watch();
	}

	/// <summary>
	/// Runs one frame for each frameMs step started: at 20 ms, a 50 ms wait runs frames at t = 0,
	/// 20 and 40, three in all; 0 ms runs none, and a quit ends the run early.
	/// </summary>
	public void Frames(int ms) { for (int t = 0; t < ms && !Engine.quit; t += Engine.frameMs) Frame(); }

	/// <summary>Prints the textbox, its tip and its return box when they change.</summary>
	void Watch()
	{
		string text = Shown("Textbox", "Textbox/Text"), tip = Shown("tip", "tip/text");
		bool ret = Stage.Get("Return") is GameObject r && r.activeInHierarchy;
		// A hidden box gives null, which prints nothing but is still stored, so the same text
		// shown again after the box closes is printed again.
		if (text != shownText && text != null) Engine.Print("[textbox] " + text.Replace("\n", " / "));
		if (tip != shownTip && tip != null) Engine.Print("[tip] " + tip);
		if (ret && !shownReturn) Engine.Print("[return box]");
		shownText = text; shownTip = tip; shownReturn = ret;
	}

	static string Shown(string box, string label) => Stage.Get(box) is GameObject b && b.activeInHierarchy ? Stage.Get(label).GetComponent<Text>().text : null;

	public static Vector3 Position(string name) => (Stage.Get(name) ?? throw new ArgumentException("no stage object " + name)).transform.position;

	/// <summary>Runs one command line; see the README.</summary>
	public void Run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "look":
				// The words between the command and the last one form the object's name, rejoined
				// with single spaces, so "look GUY BASH 100" aims at "GUY BASH" and waits 100 ms.
				Input.mousePosition = Position(string.Join(" ", words.Skip(1).Take(words.Length - 2)));
				Frames(int.Parse(words.Last()));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
				Frames(int.Parse(words[3]));
				break;
			case "wait": Frames(int.Parse(words[1])); break;
			case "type":
				// The text lasts one frame, because Engine.Frame clears inputString; the key-ups
				// for its characters come in a second frame.
				Input.inputString = rest;
				Frame();
				foreach (var ch in rest) Input.up.UnionWith(Keys(ch));
				Frame();
				break;
			case "key":
				Input.held.Add(words[1]);
				Frame();
				Input.held.Remove(words[1]);
				break;
			case "press": Press(words[1], words.Length > 2 ? rest.Substring(words[1].Length).Trim() : null); Frame(); break;
			case "show": Show(rest); break;
			default: Engine.Print("unknown command: " + words[0]); break;
		}
	}

	/// <summary>
	/// '7' gives Alpha7 and Keypad7, 'a' gives A, and a space or punctuation mark gives none.
	/// </summary>
	static KeyCode[] Keys(char ch)
	{
		if (char.IsDigit(ch)) return new[] { Enum.Parse<KeyCode>("Alpha" + ch), Enum.Parse<KeyCode>("Keypad" + ch) };
		return Enum.TryParse<KeyCode>(char.ToUpper(ch).ToString(), out var k) && char.IsLetter(ch) ? new[] { k } : new KeyCode[0];
	}

	/// <summary>A UI event: component.method with an optional argument, a stage object where one is so named.</summary>
	public void Press(string target, string arg)
	{
		var parts = target.Split('.');
		// The type comes from the assembly named Game; the first active object holding such a
		// component wins, and c => c skips destroyed ones through Object's bool conversion.
		var component = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(Type.GetType(parts[0] + ", Game"))).FirstOrDefault(c => c);
		if (!component) { Engine.Print("no component " + parts[0]); return; }
		var method = component.GetType().GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
		// A GameObject parameter gets the active object of that name, or else any object found by
		// path; other parameters get the text as it is.
		object argument = arg != null && method.GetParameters()[0].ParameterType == typeof(GameObject) ? GameObject.Find(arg) ?? Stage.Get(arg) : arg;
		method.Invoke(component, arg == null ? new object[0] : new[] { argument });
	}

	/// <summary>
	/// Right after Build, "Textbox" gives "Textbox: inactive, shown, interactable, scale (1, 1, 1),
	/// at (0, 0, 0)"; a part appears only for a component the object has.
	/// </summary>
	public static string Describe(string path)
	{
		var go = Stage.Get(path);
		if (go == null) return $"{path}: none";
		var s = $"{path}: {(go.activeInHierarchy ? "active" : "inactive")}";
		if (go.GetComponent<SpriteRenderer>() is SpriteRenderer r) s += r.enabled ? ", shown" : ", hidden";
		if (go.GetComponent<Button>() is Button b) s += b.interactable ? ", interactable" : ", not interactable";
		if (go.GetComponent<Text>() is Text t) s += $", text \"{t.text}\", colour {t.color}";
		if (go.GetComponent<Animator>() is Animator a && a.state != null) s += $", playing \"{a.state}\"";
		return s + $", scale {go.transform.localScale}, at {go.transform.localPosition}";
	}

	void Show(string path) => Engine.Print(Describe(path));

	public static void Main(string[] args)
	{
		Engine.onOutput = Console.WriteLine;
		var host = new Host(args.Length > 0 ? args[0] : "mainmenu");
		string line;
		// Bad numbers, missing words and unknown object names print their message, and the loop
		// goes on.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			try { host.Run(line); }
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine(e.Message); }
	}
}
