// Stand-in for the Unity player, the phone's touch screen and its display: makes the first scene,
// runs frames, turns typed commands into taps and drags, and prints a line of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class UnityPlayer
{
	const string Scan = "Cam/Main Camera/Main Camera";
	static readonly Dictionary<string, string[]> Taps = new Dictionary<string, string[]> {
		{ "left", new[] { "Button_MoveLeft", "Canvas", "MoveLeft" } },
		{ "right", new[] { "Button_MoveRight", "Canvas", "MoveRight" } },
		{ "zoom", new[] { "Button_Zoom", "Canvas", "ZoomButton" } },
		{ "fire", new[] { "Button_Fire", Scan, "FireButton" } },
		{ "replay", new[] { null, Scan, "Replay" } },
		{ "next", new[] { null, Scan, "Next_Mission" } },
		{ "rate", new[] { null, Scan, "Rate" } },
	};

	public static void Main ()
	{
		Boot();
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Console.WriteLine(Command(line));
	}

	// The first scene: GameManage with Sound and Game_Manage, whose Start builds the first map.
	public static void Boot ()
	{
		Engine.Reset();
		Prefabs.Register();
		GameObject manage = new GameObject("GameManage");
		manage.AddComponent<Sound>();
		manage.AddComponent<Game_Manage>();
		// Frames run only when something calls Engine.Frame: once at boot, once per tap, three
		// times per drag and sixty times per waited second; the Unity player runs them without
		// pause.
		Engine.Frame();
	}

	public static string Command (string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float[w.Length];
		for (int i = 1; i < w.Length; i++) if (!float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1])) w = new string[0];
		string[] tap;
		if (w.Length > 0 && Taps.TryGetValue(w[0], out tap)) {
			// A button does something only while it is shown; the result screen's buttons always do.
			if (tap[0] == null || GameObject.Find("Canvas/" + tap[0]) != null) GameObject.Find(tap[1]).SendMessage(tap[2]);
			Engine.Frame();
		} else if (w.Length == 2 && w[0] == "wait") {
			for (int i = 0; i < Math.Max(1, (int)Math.Round(n[0] * 60)); i++) Engine.Frame();
		} else if ((w.Length == 3 || w.Length == 5) && w[0] == "drag") {
			Vector2 from = w.Length == 5 ? new Vector2(n[2], n[3]) : new Vector2(640, 360), to = new Vector2(from.x + n[0], from.y + n[1]);
			Touch(from, new Vector2(0, 0), TouchPhase.Began);
			Touch(to, new Vector2(n[0], n[1]), TouchPhase.Moved);
			Touch(to, new Vector2(0, 0), TouchPhase.Ended);
			Input.touches = new Touch[0];
		} else {
			return "unknown command: " + line;
		}
		return Screen();
	}

	static void Touch (Vector2 position, Vector2 delta, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = position, deltaPosition = delta, phase = phase } };
		Engine.Frame();
	}

	static int Count (Predicate<string> name) { return Engine.Objects.FindAll(g => !g.Destroyed && name(g.name)).Count; }

	public static string Screen ()
	{
		GameObject map = GameObject.FindWithTag("Map");
		string head = string.Format(CultureInfo.InvariantCulture, "t={0:F2} map={1}", Time.time, Game_Manage.GameManage.CurrentMapNumber);
		if (map == null) return head + " no level";
		GamePlay play = map.GetComponent<GamePlay>();
		Transform player = map.transform.FindChild("Player");
		string buttons = "", enemies = "";
		foreach (string b in new[] { "MoveLeft", "MoveRight", "Fire", "Zoom" }) if (GameObject.Find("Canvas/Button_" + b) != null) buttons += (buttons == "" ? "" : ",") + b;
		foreach (GameObject g in Engine.Objects) if (!g.Destroyed && g.GetComponent<AI_Enemy>() != null) enemies += g.name + g.transform.position + (g.GetComponent<AI_Enemy>().Dead ? "dead " : "alive ");
		return head + string.Format(CultureInfo.InvariantCulture,
			" player={0} hp={1} dead={2} point={3} heath={4} killed={5} headshot={6} fov={7} sens={8} buttons={9} scope={10} {11}holes={12} blood={13} sounds={14}",
			player.position, player.GetComponent<MaxHP>().HP, player.GetComponent<Player>().Dead, play.MissionPoint, play.Heath, play.Killed, play.Headshot,
			Camera.main.fieldOfView, map.GetComponent<SYTATIA_InputController>().TouchSensMult, buttons, map.transform.FindChild("Scope").position, enemies,
			Count(s => s.StartsWith("BulletHole")), Count(s => s.StartsWith("Blood")), Count(s => s.EndsWith("Sound_OnPlay")));
	}
}
