using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the scene as the player does, after putting back the state that lives for the whole process.</summary>
static class Game {
	public static Scene Start(Action prefs = null) {
		Engine.Reset();
		prefs?.Invoke();
		MenuCore.curActiveMenu = MenuCore.ActivateMenu.StartMenu;
		SetStatic(typeof(GoogleBillingManager), "ListnersAdded", false);
		SetStatic(typeof(GoogleBillingManager), "_isInited", false);
		AndroidInAppPurchaseManager.ActionProductPurchased = null;
		AndroidInAppPurchaseManager.ActionProductConsumed = null;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished = null;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = null;
		Scene scene = Scene.Build();
		Engine.Load();
		Engine.Frames(1);
		return scene;
	}

	static FieldInfo Field(Type type, string name) => type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
	public static object Static(Type type, string name) => Field(type, name).GetValue(null);
	public static void SetStatic(Type type, string name, object value) => Field(type, name).SetValue(null, value);
	public static object Private(object target, string name) =>
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

	/// <summary>Runs player commands, a few seconds of game time after each, and returns what was printed.</summary>
	public static string Run(Scene scene, params string[] commands) => Printed(() => {
		foreach (string command in commands) {
			Player.Command(scene, command);
			Engine.Frames(Player.SecondsAfterCommand);
		}
	});

	public static string Printed(Action action) {
		TextWriter old = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(old); }
		return output.ToString();
	}

	/// <summary>Opens a pack's level N from the main screen.</summary>
	public static Scene Level(int pack, int level, Action prefs = null) {
		Scene scene = Start(prefs);
		Run(scene, "MenuCore.OpenPacksMenu", "MenuCore.ChangePackLevels " + pack, "level " + level);
		return scene;
	}

	/// <summary>Saved progress of the first levels of a pack, 3 stars each.</summary>
	public static string ThreeStars(int levels) => string.Concat(Enumerable.Range(1, levels).Select(n => n + ",3:"));

	public static string Grid() => string.Join("/", Enumerable.Range(0, 5).Select(r => string.Concat(Enumerable.Range(r * 5, 5).Select(Player.Cell))));
}
