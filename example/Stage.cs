// The host's part: what Unity's scene files would hold. One stage layout serves every scene; for the
// scene being loaded it builds the objects, the components and the inspector values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Stage
{
	/// <summary>
	/// Each name becomes a root object with a mouth, two eyes, four lids with their lines and the
	/// Parts sprites; the last two names are switched off after they are built.
	/// </summary>
	public static readonly string[] Characters = { "GUY", "CASHIER", "GIRL", "BUSTY", "BRO", "PREGGO", "BOSS", "MOM", "DAD", "DOG", "BABY", "LEPER", "BRO BASH", "GUY BASH" };
	static readonly string[] Parts = { "plate", "plate breasts", "plate2", "plate2 breasts", "shadow", "shadow2", "back", "back2", "overlay",
		"mullet shadow", "mullet back", "mullet plate", "smile eyeL", "smile eyeR", "plate face censor", "plate nipple censor", "writing" };
	static readonly string[] Lids = { "eyelidL", "eyelidR", "eyelidL_flip", "eyelidR_flip" };
	/// <summary>
	/// These become children of "lookat", placed on a circle of radius 3 at i radians; index 1 sits
	/// near (1.62, 2.52).
	/// </summary>
	static readonly string[] Targets = { "antimc", "belly", "book", "boss", "bosslook", "breasts", "bro", "bropenis", "buds", "busty", "coffee", "dad",
		"dadshirt", "dog", "dogright", "down", "girl", "li", "mc", "mcpenis", "mom", "notes", "penis", "pos1", "pos2", "right", "righteye", "sky",
		"teets", "think", "up", "wall", "water" };
	/// <summary>Every gaze name that a goal tests through the vision cone.</summary>
	public static readonly string[] Circles = { "baby", "belly", "book", "boredom", "breasts", "bro", "bropenis", "buds", "busty", "dad", "dl", "dog",
		"down", "dr", "hair", "left", "lefteye", "li", "mc", "mccoffee", "mcpenis", "mom", "notes", "npc", "penis", "preggo", "right", "righteye",
		"teets", "u", "ul", "up", "window" };
	/// <summary>Circles at a set angle, in degrees: the directions where their names point, and two that the funeral's
	/// inverted eyes must see at once.</summary>
	static readonly Dictionary<string, int> Angles = new Dictionary<string, int> { { "right", 0 }, { "up", 90 }, { "left", 180 }, { "down", 270 }, { "busty", 110 }, { "breasts", 250 } };
	/// <summary>The views that shapeflag tests under the mouse.</summary>
	public static readonly string[] Views = { "GUY/vision", "BABY/babyvision", "GUY/guy_eyeL", "GUY/guy_eyeR", "LEPER/leper_eyeL", "LEPER/leper_eyeR",
		"hover_s", "hover_t", "hover_ear", "hover_o", "hover_i" };
	static readonly string[] Origins = { "vision", "eyeL", "eyeR", "bosseye", "babyvision" };
	public const float Ring = 12;
	/// <summary>
	/// The ring is cut into 72 slots of 5 degrees each; a set angle maps to slot degrees × 72 /
	/// 360, so up at 90 is slot 18 and busty at 110 is slot 22.
	/// </summary>
	const int Slots = 72;
	/// <summary>
	/// The circles' layer; the raycast mask built from it is 1 &lt;&lt; 8, which is 256.
	/// </summary>
	public const int CircleLayer = 8;

	static readonly Dictionary<string, Type> LevelScripts = new Dictionary<string, Type> {
		{ "cashier", typeof(scenarios_cashier) }, { "baby", typeof(scenarios_baby) }, { "baby_bed", typeof(scenarios_babybed) },
		{ "coffee", typeof(scenarios_coffee) }, { "interview", typeof(scenarios_interview) }, { "letsplay", typeof(scenarios_letsplay) },
		{ "park", typeof(scenarios_park) }, { "romance", typeof(scenarios_romance) }, { "transport", typeof(scenarios_transport) },
		{ "urinal", typeof(scenarios_urinal) } };

	/// <summary>
	/// Four scene families match by prefix and the rest by exact name; an unknown scene gives null,
	/// and Build then makes nothing.
	/// </summary>
	static Type ScriptFor(string scene)
	{
		if (scene.StartsWith("mainmenu")) return typeof(scenarios_mainmenu);
		if (scene.StartsWith("funeral")) return typeof(scenarios_funeral);
		if (scene.StartsWith("parents")) return typeof(scenarios_parents);
		if (scene.StartsWith("work")) return typeof(scenarios_work);
		return LevelScripts.TryGetValue(scene, out var t) ? t : null;
	}

	/// <summary>
	/// With no parent, the position is a world position; every object joins Engine.objects when it
	/// is constructed, so creation order is the search order for Get.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = Make(name, parent, x, y, z);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static GameObject Circle(string name, GameObject parent, int slot)
	{
		double a = 2 * Math.PI * slot / Slots;
		var go = Sprite(name, parent, (float)(Ring * Math.Cos(a)), (float)(Ring * Math.Sin(a)));
		go.AddComponent<CircleCollider2D>().radius = 0.4f;
		return go;
	}

	static GameObject Button(string name, GameObject parent = null, string label = null)
	{
		var go = Sprite(name, parent);
		go.AddComponent<Button>().colors = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(1, 1, 0.5f), pressedColor = new Color(0.5f, 0.5f, 0.5f) };
		if (label != null) Make(label, go).AddComponent<Text>();
		return go;
	}

	/// <summary>An object by hierarchy path, active or not.</summary>
	public static GameObject Get(string path) => Engine.objects.FirstOrDefault(go => go.EndsWithPath(path));

	public static void Build(string scene)
	{
		var script = ScriptFor(scene);
		if (script == null) return;
		var camera = Make("Main Camera", null, 0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();
		bool menu = scene.StartsWith("mainmenu");

		var eyeObjects = new List<GameObject>();
		var lidObjects = new List<GameObject>();
		foreach (var name in Characters)
		{
			var c = Make(name);
			var mouthObject = Sprite("mouth", c);
			var animator = mouthObject.AddComponent<Animator>();
			// Playing "basic talk", "mad talk" or "happy talk" on the mouth calls basic_talk,
			// mad_talk or happy_talk on the mouth object's components.
			foreach (var kind in new[] { "basic", "mad", "happy" }) animator.events[kind + " talk"] = kind + "_talk";
			// Wire resolves GameObject fields at this moment, so a mouth can only find objects
			// built before it, such as earlier characters.
			Wire(mouthObject.AddComponent<mouth>(), scene);
			foreach (var side in new[] { "eyeL", "eyeR" }) eyeObjects.Add(Sprite("eye", Sprite(side, c, side == "eyeL" ? -0.5f : 0.5f, 1)));
			foreach (var lid in Lids)
			{
				lidObjects.Add(Sprite(lid, c, lid.Contains("L") ? -0.5f : 0.5f, 1));
				lidObjects.Last().transform.localScale = new Vector3(1, 0, 1); // open
				Sprite("eyelid_white", lidObjects.Last());
				Sprite(lid + " line", c, lid.Contains("L") ? -0.5f : 0.5f, 1.5f);
			}
			foreach (var part in Parts) Sprite(part, c).GetComponent<SpriteRenderer>().enabled = part == "plate";
			Get(name + "/writing").AddComponent<Animator>();
		}
		Get("BRO BASH").SetActive(false);
		Get("GUY BASH").SetActive(false);

		var register = Make("register");
		for (int i = 1; i <= 3; i++) Sprite("register_000" + i, register);
		var pressf = Make("pressf");
		foreach (var part in new[] { "pressf_bg", "pressf_shadow", "pressf_hand" }) Sprite(part, pressf).GetComponent<SpriteRenderer>().enabled = false;
		Sprite("bg_eyeline");
		Sprite("bubbles").AddComponent<Animator>();

		// Gaze: the origins at the centre (the eyes just above and below it), the circles and the views each at its
		// own angle on a ring; no circle stands opposite another but where the names say so.
		var origins = Make("origins");
		foreach (var name in Origins) Make(name, origins, 0, name == "eyeL" ? 1 : name == "eyeR" ? -1 : 0);
		var circles = Make("circles");
		var taken = new Dictionary<int, string>();
		// The set angles claim their slots first: right 0, up 18, left 36, down 54, busty 22 and
		// breasts 50.
		foreach (var a in Angles) taken[a.Value * Slots / 360] = a.Key;
		int next = 0;
		foreach (var name in Circles.Where(c => !Angles.ContainsKey(c)))
		{
			while (taken.ContainsKey(next) || taken.ContainsKey((next + Slots / 2) % Slots)) next++;
			taken[next] = name;
		}
		// Every circle, those at set angles included, is a child of "circles" on the circle layer,
		// so the gaze raycast can reach it.
		foreach (var slot in taken) Circle(slot.Value, circles, slot.Key).layer = CircleLayer;
		var views = new List<GameObject>();
		foreach (var view in Views)
		{
			while (taken.ContainsKey(next)) next++;
			taken[next] = view;
			var path = view.Split('/');
			// A view named with a path hangs under that object: "GUY/vision" becomes GUY's child
			// "vision", so its world position adds GUY's; other views are roots.
			views.Add(Circle(path.Last(), path.Length > 1 ? Get(path[0]) : null, next));
		}

		// What NPC eyes look at; after the circles, so that a name that both hold finds the circle.
		var lookat = Make("lookat");
		for (int i = 0; i < Targets.Length; i++) Make(Targets[i], lookat, (float)(3 * Math.Cos(i)), (float)(3 * Math.Sin(i)));

		// The textbox UI.
		var textbox = Button("Textbox", null, "Text");
		var returnbox = Button("Return");
		var tip = Sprite("tip");
		Make("text", tip).AddComponent<Text>();
		// All three start inactive, so Watch prints nothing until one is switched on.
		foreach (var go in new[] { textbox, returnbox, tip }) go.SetActive(false);
		Button("startbtn", null, "label").SetActive(false);

		GameObject[] levelbtns = null, lockgraphics = null, regionbtns = null, regionextras = null, tenders = null;
		if (menu)
		{
			var menubuttons = Make("menubuttons");
			// Twelve level buttons and twelve lock sprites, matching the twelve entries of mm.prog
			// below.
			levelbtns = Enumerable.Range(0, 12).Select(i => Button("level" + i, menubuttons, "label")).ToArray();
			lockgraphics = Enumerable.Range(0, 12).Select(i => Sprite("lock" + i, menubuttons)).ToArray();
			var regionpos = Make("regionpos");
			regionbtns = new[] { "http", "usa", "jpn", "cn", "aus" }.Select(r => Button(r, regionpos)).ToArray();
			regionextras = Enumerable.Range(0, 3).Select(i => Sprite("regionextra" + i, regionpos)).ToArray();
			// The tender object "Girl" stands at (0, −24, −1), twice the ring radius below the
			// centre and clear of every ring slot; only the menu has it.
			var tender = Sprite("Girl", null, 0, -2 * Ring, -1);
			tender.AddComponent<CircleCollider2D>().radius = 0.4f;
			tenders = new[] { tender };
		}

		var scripts = Make("scripts");
		// Components are added in this order, and Engine.Frame runs Start and Update in component
		// order, so these scripts run before scenarios_reuse and the scene's own script, which
		// comes last.
		foreach (var type in new[] { typeof(anims), typeof(sndcontrol), typeof(buttons), typeof(keylogger), typeof(quitgame), typeof(eyesfollowmouse) })
			Wire(scripts.AddComponent(type), scene);
		if (!menu) Wire(scripts.AddComponent<scenarios_reuse>(), scene);
		// Wire runs here after the whole stage exists, so these scripts' fields can find any
		// object built above.
		Wire(scripts.AddComponent(script), scene);

		var eyes = scripts.GetComponent<eyesfollowmouse>();
		var mouseeyes = new[] { "GUY/eyeL/eye", "GUY/eyeR/eye", "BABY/eyeL/eye", "BABY/eyeR/eye" }.Select(Get).ToArray();
		eyes.mouseeyes = mouseeyes;
		// anims lists the four mouse-following eyes first, then the remaining eyes, then every
		// lid.
		eyes.anims = mouseeyes.Concat(eyeObjects.Where(e => !mouseeyes.Contains(e))).Concat(lidObjects).ToArray();
		eyes.eyesmax = mouseeyes.Select(e => 0.2f).ToArray();
		eyes.eyespd = mouseeyes.Select(e => 0.1f).ToArray();
		eyes.eyesinvert = mouseeyes.Select(e => false).ToArray();
		eyes.views = views.ToArray();
		eyes.origins = Origins.Select(o => Get("origins/" + o)).ToArray();
		eyes.circles = new LayerMask { value = 1 << CircleLayer };

		var logger = scripts.GetComponent<keylogger>();
		var words = new[] { "wortheverypenny", "tender", "f", "1", "2", "3" };
		logger.testing = menu ? words.Concat(new[] { "trainer", "resetsave", "password123" }).ToArray() : words;
		// Outside the menu no tender exists, so the list is empty rather than null.
		logger.tenders = tenders ?? new GameObject[0];

		if (menu)
		{
			var mm = scripts.GetComponent<scenarios_mainmenu>();
			mm.prog = new[] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 2 };
			mm.levelbtns = levelbtns; mm.lockgraphics = lockgraphics; mm.regionbtns = regionbtns; mm.regionextras = regionextras;
		}
		var reuse = scripts.GetComponent<scenarios_reuse>();
		if (reuse)
		{
			reuse.textboxgo = textbox; reuse.textinbox = Get("Textbox/Text"); reuse.returnboxgo = returnbox;
			reuse.tipgo = tip; reuse.texttip = Get("tip/text"); reuse.defaultbuttoncolor = Color.white;
		}
		if (scripts.GetComponent<scenarios_babybed>() is scenarios_babybed bed)
		{
			bed.eyedistmin = 0.05f; bed.eyedistmax = 0.5f; bed.eyedisttransfer = 0.02f;
			bed.eyespdmin = 0.05f; bed.eyespdmax = 1f; bed.eyespdtransfer = 0.02f;
		}
		if (scripts.GetComponent<scenarios_funeral>() is scenarios_funeral funeral) funeral.eyemax = 0.5f;
	}

	/// <summary>Inspector values: a blank clip for every AudioClip field, colours, and every GameObject field by its name.</summary>
	static void Wire(Component c, string scene)
	{
		// Only public instance fields are set; fields of other types keep their defaults, and
		// every Color field gets the same light blue (0.4, 0.7, 1).
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(Color)) f.SetValue(c, new Color(0.4f, 0.7f, 1f));
			else if (f.FieldType == typeof(GameObject)) f.SetValue(c, Find(f.Name, scene));
		}
	}

	/// <summary>
	/// Maps a field name to an object: a few fixed names first, then name patterns, then a
	/// character's upper-case name, and otherwise the field name taken as a path.
	/// </summary>
	static GameObject Find(string field, string scene)
	{
		switch (field)
		{
			case "CameraObject": return Get("Main Camera");
			case "guybash": return Get("GUY BASH");
			case "brobash": return Get("BRO BASH");
			case "boss_writing": return Get("BOSS/writing");
		}
		// "_mouth" is six letters long, so "cashier_mouth" gives "CASHIER/mouth".
		if (field.EndsWith("_mouth")) return Get(field.Substring(0, field.Length - 6).ToUpper() + "/mouth");
		if (field.StartsWith("eyelid"))
		{
			var name = field.Replace("_line", "");
			// "eyelidL_flip_line" loses "_line" and gains " line", giving "GUY/eyelidL_flip line",
			// or the same path under BABY in the baby_bed scene.
			return Get((scene == "baby_bed" ? "BABY/" : "GUY/") + name + (field.Contains("_line") ? " line" : ""));
		}
		// "guy" gives GUY; a field that names no character, such as "bubbles", is looked up as it
		// stands.
		return Characters.Contains(field.ToUpper()) ? Get(field.ToUpper()) : Get(field);
	}
}
