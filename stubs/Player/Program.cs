/*
 * Stand-in for the Unity player: builds the scene, runs its frames and takes typed commands, one
 * a line, printing what the screen shows after each. PlayerPrefs are kept in a file beside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player {
	/// <summary>Game time that passes after each command.</summary>
	public const float SecondsAfterCommand = 3f;
	const int FramesOnBlock = 3;

	public static void Main() {
		PlayerPrefs.File = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		Scene scene = Scene.Build();
		Engine.Load();
		Run(scene, Console.In);
	}

	/// <summary>Runs commands until the input ends or the game quits.</summary>
	public static void Run(Scene scene, TextReader input) {
		Engine.Frames(SecondsAfterCommand);
		Show(scene);
		string line;
		// In this stub, Application.Quit only sets QuitRequested, which the loop checks before
		// reading the next line. In Unity, the player itself would close.
		while (!Application.QuitRequested && (line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try {
				Command(scene, line);
			} catch (Exception e) {
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			if (!Application.QuitRequested) Engine.Frames(SecondsAfterCommand);
			if (Application.QuitRequested) Console.WriteLine("quit");
			else Show(scene);
		}
	}

	public static void Command(Scene scene, string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0]) {
		case "level":
			PressLevel(scene, int.Parse(words[1]));
			break;
		case "drag":
			Drag(words.Skip(1).Select(int.Parse).ToArray());
			break;
		case "escape":
			// Input.PressKey and Input.SetMouseButton exist only in this stub. Unity's Input reads
			// the device, and its mousePosition cannot be set from code.
			Input.PressKey(KeyCode.Escape);
			Engine.Frame();
			break;
		case "focus":
			Engine.SendToAll("OnApplicationFocus", true);
			break;
		case "wait":
			Engine.Frames(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		default:
			Press(words[0], words.Skip(1).ToArray());
			break;
		}
	}

	/// <summary>A button wired to Component.Method, with its arguments.</summary>
	static void Press(string handler, string[] args) {
		string[] parts = handler.Split('.');
		Type type = typeof(MenuCore).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no component " + parts[0]);
		MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length) ?? throw new ArgumentException("no handler " + handler);
		object target = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException(parts[0] + " is not on screen");
		object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		method.Invoke(target, values);
	}

	/// <summary>Presses level button N, unless its page's star-lock window covers it: its ButtonSize gets the pointer down and up, then the level loads and gameplay opens.</summary>
	static void PressLevel(Scene scene, int number) {
		if (!scene.Levels.activeInHierarchy) throw new ArgumentException("the level buttons are not on screen");
		LvlButton button = scene.LevelButtons[number - 1];
		ParamLockedMoreStars locked = button.GetComponentInParent<ParamLockedMoreStars>();
		if (locked != null && locked.CurLockedWindow.activeSelf) throw new ArgumentException("level " + number + " is under its page's locked window");
		ButtonSize size = button.GetComponent<ButtonSize>();
		// Made without an EventSystem. Unity's PointerEventData has only a constructor that takes
		// one.
		size.OnPointerDown(new PointerEventData());
		Engine.Frame();
		size.OnPointerUp(new PointerEventData());
		button.LoadLvl();
		MenuCore._Menu_core.OpenGamePlay();
	}

	/// <summary>Touches the first block, slides over the others a few frames each, lets go.</summary>
	public static void Drag(params int[] keys) {
		foreach (int key in keys) {
			GameObject block = test._test.Dictin_Blocks[key.ToString()].block;
			Vector3 centre = block.transform.TransformPoint(block.GetComponent<BoxCollider>().center);
			Input.mousePosition = Camera.main.WorldToScreenPoint(centre);
			Input.SetMouseButton(true);
			for (int i = 0; i < FramesOnBlock; i++) Engine.Frame();
		}
		Input.SetMouseButton(false);
		Engine.Frame();
	}

	public static void Show(Scene scene) {
		GameObject screen = scene.Screens.FirstOrDefault(s => s.activeInHierarchy);
		if (screen == null) return;
		Console.WriteLine("[" + screen.name + "]");
		foreach (Text text in screen.GetComponentsInChildren<Text>())
			if (text.GetComponentInParent<LvlButton>() == null) Console.WriteLine("  " + text.name + ": " + text.text);
		if (screen == scene.Levels)
			for (int page = 0; page < 4; page++)
				Console.WriteLine("  levels: " + string.Join(" ", scene.LevelButtons.Skip(page * 30).Take(30)
					.Select(b => b.text.text + new string('*', b.ListStarsActive.Count(s => s.activeSelf)))));
		if (screen == scene.Gameplay && test._test.Dictin_Blocks.Count > 0) {
			for (int row = 0; row * 5 < test._test.Dictin_Blocks.Count; row++)
				Console.WriteLine("  " + string.Concat(Enumerable.Range(row * 5, 5).Select(Cell)));
			Console.WriteLine("  stars: " + string.Join(" ", MenuCore._Menu_core.ListStarsImage.Select(s => s.fillAmount.ToString("0.##"))));
			var labels = test._test.ListTimedLabels.Where(l => l != null && l.activeInHierarchy).Select(l => l.GetComponent<TextMesh>().text).ToList();
			if (labels.Count > 0) Console.WriteLine("  labels: " + string.Join(" ", labels));
		}
	}

	/// <summary>Dot: its colour's digit; line: a letter; + bridge; # locked; o white; . empty.</summary>
	public static char Cell(int key) {
		if (!test._test.Dictin_Blocks.TryGetValue(key.ToString(), out Block b)) return ' ';
		if (b.LockedZone) return '#';
		if (b.block.tag == "Bridge") return '+';
		if (b.block.tag == "Point" && b.point != null && b.point.activeSelf) return b.ImWhitePoint ? 'o' : "0123456789ABC"[b.NumberOfColor];
		if (b.bool_ImReady && b.NumberOfColor > 0) return (char)('a' + b.NumberOfColor - 1);
		return '.';
	}
}
