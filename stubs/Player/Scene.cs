/*
 * Stand-in for the Unity scene and prefabs, which are not in the repository: builds in code what
 * the editor would hold, every component wired and every list holding the entries that the
 * scripts index. Art is blank placeholders; curves have plain shapes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
	public static readonly string[] PackNames = { "Easy_Pack", "Normal_Pack", "Hard_Pack", "Reflex_Pack", "Light_Pack", "Bonus_Pack_1", "Bonus_Pack_2", "Bonus_Pack_3" };
	static readonly string[] ThemeNames = { "Classic", "Circle", "Hexagon", "Glamour", "Vintage" };

	public GameObject Main, Settings, Themes, Packs, Levels, Gameplay;
	public List<GameObject> Screens = new List<GameObject>();
	public List<LvlButton> LevelButtons = new List<LvlButton>();
	public GameObject PlaneEffects;

	/// <summary>Builds the scene; Engine.Load starts it.</summary>
	public static Scene Build() {
		Scene s = new Scene();
		s.BuildAll();
		return s;
	}

	static GameObject Go(string name, GameObject parent, bool active = true, bool ui = false) {
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text, bool active = true) {
		Text t = Go(name, parent, active, true).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static AnimationCurve Curve(params float[] timesAndValues) {
		var keys = new List<Keyframe>();
		for (int i = 0; i < timesAndValues.Length; i += 2) keys.Add(new Keyframe(timesAndValues[i], timesAndValues[i + 1]));
		return new AnimationCurve(keys.ToArray());
	}

	/// <summary>
	/// AudioClip and Sprite are built with new here. In Unity neither has a public constructor;
	/// they come from assets, AudioClip.Create or Sprite.Create.
	/// </summary>
	static T Named<T>(string name) where T : Object, new() => new T { name = name };

	static Mesh Quad(string name) => new Mesh {
		name = name,
		vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(-0.5f, 0.5f, 0) }
	};

	static Color Palette(int theme, int i) => i == 0 ? Color.white :
		new Color((i * 37 + theme * 11) % 100 / 100f, (i * 59 + theme * 7) % 100 / 100f, (i * 83 + theme * 3) % 100 / 100f);

	void BuildAll() {
		// The camera rig that Platform slides, with the main camera looking down at the platform's centre.
		GameObject centre = Go("Platform centre", null);
		centre.transform.position = new Vector3(5, 0, -5);
		GameObject rig = Go("Camera rig", null);
		Platform platform = rig.AddComponent<Platform>();
		platform.PathBackLeft = Curve(0, 0, 0.3f, 25);
		platform.PathPlatformLeft = Curve(0, 0, 0.4f, -25);
		platform.PathBackRight = Curve(0, 0, 0.3f, -25);
		platform.PathPlatformRight = Curve(0, 0, 0.4f, 25);
		GameObject cameraGo = Go("Main Camera", rig);
		cameraGo.tag = "MainCamera";
		cameraGo.transform.localPosition = new Vector3(5, 28, -9);
		cameraGo.AddComponent<Camera>();
		CameraMove cameraMove = cameraGo.AddComponent<CameraMove>();
		cameraMove.Target = centre.transform;
		cameraMove.myTransform = cameraGo.transform;

		// MenuCore first, so that its Awake runs before the other scripts'.
		GameObject menuGo = Go("MenuCore", null);
		MenuCore menu = menuGo.AddComponent<MenuCore>();
		AudioSource audio = menuGo.AddComponent<AudioSource>();
		menu.ListAudioSourse = new List<AudioSource> { audio };
		menu._audio = new Audio {
			MainAudioContoller = audio,
			audio_Poin = Named<AudioClip>("point"),
			WinGameMenu = Named<AudioClip>("win"),
			ButtonRotate = Named<AudioClip>("restart"),
			LockedError = Named<AudioClip>("locked"),
			DestroyLine = Named<AudioClip>("line cleared"),
			LineFinish = Named<AudioClip>("line finished"),
			ButtonsMain = Named<AudioClip>("button")
		};
		menu.Button_Not_Complete = Named<Sprite>("button");
		menu.ButtonComplete = Named<Sprite>("button complete");
		menu.ResrartLevelRotation = Curve(0, 0, 0.4f, -360);

		GameObject testGo = Go("Level", null);
		test level = testGo.AddComponent<test>();
		GameObject lineGo = Go("LineMacker", null);
		LineMacker lineMacker = lineGo.AddComponent<LineMacker>();
		lineMacker.myTransform = lineGo.transform;
		Go("GoogleAdMobManager", null).AddComponent<GoogleAdMobManager>();

		// The menu screens, each shown by its animator trigger.
		GameObject canvas = Go("Canvas", null, true, true);
		Animator animator = canvas.AddComponent<Animator>();
		menu.MainMenu = animator;
		lineMacker.MainMenu = animator;
		Main = Go("main", canvas, true, true);
		Settings = Go("settings", canvas, false, true);
		Themes = Go("themes", canvas, false, true);
		Packs = Go("packs", canvas, false, true);
		Levels = Go("levels", canvas, false, true);
		Gameplay = Go("gameplay", canvas, false, true);
		Screens.AddRange(new[] { Main, Settings, Themes, Packs, Levels, Gameplay });
		// screens is this stub's own map from trigger name to screen. A Unity Animator has no such
		// member, and its screen changes would come from the controller's states and transitions.
		animator.screens["startMainMenu_Trigger"] = Main;
		animator.screens["settingsButton_Trigger"] = Settings;
		animator.screens["themes_trigger"] = Themes;
		animator.screens["playButton_Trigger"] = Packs;
		animator.screens["packButton_Trigger"] = Levels;
		animator.screens["startedGamePlay_Trigger"] = Gameplay;

		foreach (string button in new[] { "play", "settings", "more games", "rate" }) Label("button", Main, button);

		// Settings: the sound and label switch pairs and the theme's name.
		menu.ListSoundOnOff = new List<GameObject> { Label("sound", Settings, "on").gameObject, Label("sound", Settings, "off").gameObject };
		menu.ListLabeleOnOff = new List<GameObject> { Label("labels", Settings, "on").gameObject, Label("labels", Settings, "off").gameObject };
		menu.SettingsThemeName = Label("theme", Settings, "");

		// Themes: five buttons, a list of colours, textures, a mesh and an effect sprite each.
		menu.Themes = new ThemeList {
			Classic = Textures(0), Circle = Textures(1), Hexagon = Textures(2), Glamour = Textures(3), Vintage = Textures(4),
			ListColorsForClassic = Colors(0), ListColorsForCircle = Colors(1), ListColorsForHexagon = Colors(2),
			ListColorsForGlamour = Colors(3), ListColorsForVintage = Colors(4)
		};
		for (int i = 0; i < ThemeNames.Length; i++) {
			GameObject b = Go("theme " + ThemeNames[i], Themes, true, true);
			ThemesButton button = b.AddComponent<ThemesButton>();
			button.MyNumber = i;
			button.myName = ThemeNames[i];
			button.ThemName = Label(ThemeNames[i], b, ThemeNames[i]).GetComponent<RectTransform>();
			button.ThemName.localPosition = new Vector3(0, -20, 0);
			button.Price = Label(ThemeNames[i], b, "price").gameObject;
			button.LockedImg = Label(ThemeNames[i], b, "locked").gameObject;
			button.SelectedThem = Label(ThemeNames[i], b, "selected", false).gameObject;
			menu.ListScriptsThemes.Add(button);
			menu.ListMestThem.Add(Quad(ThemeNames[i] + " dot"));
			menu.ListEffectPoints.Add(Named<Sprite>(ThemeNames[i] + " effect"));
		}

		// Packs: three free, two cross-promotion, three bought.
		for (int i = 0; i < PackNames.Length; i++) {
			GameObject pack = Go(PackNames[i], Packs, true, true);
			menu.ListPack.Add(pack);
			menu.ListPackCountLevels.Add(Label(PackNames[i], pack, "0/120"));
			if (i < 5) continue;
			PackButtons button = pack.AddComponent<PackButtons>();
			button.MyNumber = i - 5;
			button.PackTransform = pack.GetComponent<RectTransform>();
			button.CurPackText = menu.ListPackCountLevels[i];
			button.Price = Label(PackNames[i], pack, "price").gameObject;
			button.LockedImg = Label(PackNames[i], pack, "locked").gameObject;
			button.OpenImage = Label(PackNames[i], pack, "open", false).gameObject;
			menu.ListScriptsPacks.Add(button);
		}

		BuildLevelScreen(menu);

		// Gameplay: the level's name, percent, stars, restart button and the win window.
		level.go_LvlNumber = Label("level", Gameplay, "");
		menu.percentText = Label("percent", Gameplay, "0%");
		for (int i = 0; i < 3; i++) {
			Image star = Go("star", Gameplay, true, true).AddComponent<Image>();
			star.fillAmount = 0;
			menu.ListStarsImage.Add(star);
		}
		menu.RestartButtonTr = Label("button", Gameplay, "restart").GetComponent<RectTransform>();
		GameObject window = Go("win window", Gameplay, false, true);
		WinGameScript win = window.AddComponent<WinGameScript>();
		win.CurWindowTr = window.GetComponent<RectTransform>();
		win.WindowName = Label("window", window, "Level complete");
		win.PercentText = Label("result", window, "");
		win.PathPositionLeft = Curve(0, 1200, 0.3f, 0);
		win.PathPositionBack = Curve(0, 0, 0.2f, -1200);
		win.ListButtons = new List<RectTransform>();
		string[] winButtons = { "keep playing", "share", "next level" };
		for (int i = 0; i < winButtons.Length; i++) {
			RectTransform b = Label("button", window, winButtons[i]).GetComponent<RectTransform>();
			b.localPosition = new Vector3(-300 + 300 * i, -400, 0);
			win.ListButtons.Add(b);
		}
		menu.wingameScript = win;
		lineMacker.winGameScript = win;

		BuildLevelPieces(level, lineMacker);

		// The background effect with its own animator: each trigger shows one effect.
		GameObject plane = Go("PlaneLineEffect", null);
		Animator planeAnimator = plane.AddComponent<Animator>();
		plane.AddComponent<PlaneLineEffect>().PlaneAnim = planeAnimator;
		PlaneEffects = plane;
		// Each planeEffect trigger only shows its child object here. In Unity, the controller's
		// animation would drive the effect.
		for (int i = 1; i <= 5; i++) planeAnimator.screens["planeEffect" + i] = Go("plane effect " + i, plane, false);

		// Resources.Register exists only in this stub. In Unity, Resources.Load("Level/LVL_1")
		// finds a prefab saved under a Resources folder, with no entry made in code.
		Resources.Register("Level/LVL_1", LevelPlatform("LVL_1", false));
		Resources.Register("Level/LVL_2", LevelPlatform("LVL_2", true));
	}

	static List<Texture2D> Textures(int theme) =>
		Enumerable.Range(0, 13).Select(i => new Texture2D(1, 1) { name = ThemeNames[theme] + " " + i }).ToList();

	static List<Color> Colors(int theme) => Enumerable.Range(0, 13).Select(i => Palette(theme, i)).ToList();

	void BuildLevelScreen(MenuCore menu) {
		ChangeLevel change = Levels.AddComponent<ChangeLevel>();
		change.PuckName = Label("pack", Levels, "");
		menu.CurStarsInPack\u0430ge = Label("stars", Levels, "0");
		change.PathPositionLeft = Curve(0, 0, 0.6f, -1080);
		change.PathPositionRight = Curve(0, 0, 0.6f, 1080);
		change.ListMenuGo = new List<RectTransform>();
		change.ListActiveImage = new List<GameObject>();
		change.parentButtons = new List<ParentButtons>();
		change.ListNeedMoreStars = new List<GameObject>();
		change.LockedLevelsImg = new List<ParamLockedMoreStars>();
		foreach (string banner in new[] { "Reflex_Pack", "Light_Pack" })
			menu.PackBanners.Add(Label("banner", Levels, banner + ": get the game", false).gameObject);
		for (int page = 0; page < 4; page++) change.ListActiveImage.Add(Label("page", Levels, (page + 1).ToString(), page == 0).gameObject);
		GameObject pages = Go("pages", Levels, true, true);
		change.myRawImageTr = pages.GetComponent<RectTransform>();
		int[] needed = { 45, 120, 210 };
		for (int page = 0; page < 4; page++) {
			GameObject parent = Go("page " + (page + 1), pages, true, true);
			parent.transform.localPosition = new Vector3(1080 * page, 0, 0);
			ParentButtons group = parent.AddComponent<ParentButtons>();
			group.ListMyButtons = new List<LvlButton>();
			for (int i = 0; i < 30; i++) {
				GameObject b = Go("level button", parent, true, true);
				LvlButton button = b.AddComponent<LvlButton>();
				b.AddComponent<ButtonSize>();
				button.im_Script = b.AddComponent<Image>();
				button.text = Label("number", b, "");
				button._lvlBut_Script = button;
				button.ListStarsActive = Enumerable.Range(0, 3).Select(n => Label("star", b, "*", false).gameObject).ToList();
				group.ListMyButtons.Add(button);
				LevelButtons.Add(button);
			}
			change.parentButtons.Add(group);
			if (page == 0) continue;
			ParamLockedMoreStars locked = parent.AddComponent<ParamLockedMoreStars>();
			locked.MaxCountStars = needed[page - 1];
			locked.CurLockedWindow = Go("locked page " + (page + 1), parent, true, true);
			locked.NeedStars = Label("needed stars", locked.CurLockedWindow, "");
			change.ListNeedMoreStars.Add(locked.CurLockedWindow);
			change.LockedLevelsImg.Add(locked);
		}
	}

	void BuildLevelPieces(test level, LineMacker lineMacker) {
		level.PathPosition = Curve(0, 0, 0.2f, 0.5f, 0.4f, 0);
		level.PathScale = Curve(0, 1, 0.2f, 1.3f, 0.4f, 1);
		level.EffectAlpha = Curve(0, 0.7f, 1, 0);
		level.EffectScale = Curve(0, 2, 1, 4);
		level.PathBridgeEffect = Curve(0, 0, 2, 360);

		ChangeColorPoints pieces = level.class_changeColorPoints;
		pieces.countForColor = 1;
		pieces.ListMaterials = Enumerable.Range(0, 13).Select(i => new Material("colour " + i)).ToList();
		pieces.ListPrefabsColorPoints = new List<GameObject>();
		pieces.ListPointEffects = new List<SpriteRenderer>();
		for (int i = 1; i <= 12; i++) {
			GameObject point = Go("point " + i, null, false);
			point.AddComponent<MeshRenderer>().material = pieces.ListMaterials[0];
			point.AddComponent<MeshFilter>();
			GameObject effect = Go("point effect", point, false);
			SpriteRenderer sprite = effect.AddComponent<SpriteRenderer>();
			PointScript script = point.AddComponent<PointScript>();
			script.mySprite = sprite;
			script.mySpriteTransform = effect.transform;
			script.myScript = script;
			pieces.ListPrefabsColorPoints.Add(point);
			pieces.ListPointEffects.Add(sprite);

			GameObject label = Go("label " + i, null);
			label.AddComponent<TextMesh>().text = i.ToString();
			Engine.Prefab(label);
			level.ListLabels.Add(label);
		}
		pieces.ListBridge = Enumerable.Range(1, 4).Select(i => {
			GameObject bridge = Go("bridge " + i, null, false);
			bridge.AddComponent<Bridge>().TrEffect = Go("bridge effect", bridge).transform;
			return bridge;
		}).ToList();
		pieces.ListLockedZones = Enumerable.Range(1, 2).Select(i => Go("locked zone " + i, null, false)).ToList();

		foreach (string prefab in new[] { "ParentSimple", "ParentDescent1", "ParentDescent2", "ParentClimb1", "ParentClimb2" })
			lineMacker.ListBungee.Add(LinePrefab(prefab));
	}

	static GameObject LinePrefab(string name) {
		GameObject root = Go(name, null);
		bungeeParent parent = root.AddComponent<bungeeParent>();
		parent.bungeParent = parent;
		parent.myTr = root.transform;
		parent.ListLittleSprites = new List<bungee>();
		for (int i = 0; i < 32; i++) {
			GameObject sprite = Go("bungeeSprite", root);
			sprite.transform.localPosition = new Vector3(i * 0.08f - 1.24f, 0, 0);
			bungee b = sprite.AddComponent<bungee>();
			b.SprRenderer = sprite.AddComponent<SpriteRenderer>();
			b.myTr = sprite.transform;
			b._bung = b;
			b.PathPosition = Curve(0, 0, 0.15f, 0.3f, 0.3f, 0);
			b.PathAlpha = Curve(0, 1, 0.3f, 0);
			b.PathScale = Curve(0, 1, 0.15f, 1.5f, 0.3f, 1);
			parent.ListLittleSprites.Add(b);
		}
		Engine.Prefab(root);
		return root;
	}

	/// <summary>A 5 x 5 grid of blocks 2.5 apart under a root turned so that local z is up; keys 0..24 row by row.
	/// With a slope, the middle row carries mesh colliders and a z turn of 90 between the two heights.</summary>
	static GameObject LevelPlatform(string name, bool slope) {
		GameObject root = Go(name, null);
		root.transform.localEulerAngles = new Vector3(-90, 0, 0);
		for (int row = 0; row < 5; row++)
			for (int col = 0; col < 5; col++) {
				GameObject block = Go("block " + (row * 5 + col), root);
				float height = !slope || row < 2 ? 0 : row == 2 ? -1 : -2;
				block.transform.localPosition = new Vector3(2.5f * col, 2.5f * row, height);
				block.AddComponent<MeshRenderer>();
				block.AddComponent<MeshFilter>().sharedMesh = Quad("block");
				block.AddComponent<BlockChangePosition>().PathBlockPosition = Curve(0, 0, 0.3f, 0);
				if (slope && row == 2) {
					block.transform.localEulerAngles = new Vector3(0, 0, 90);
					// The stub's MeshCollider has no members, and its Physics.Raycast tests only
					// BoxColliders, so a ray never hits these slope blocks. Unity would test the
					// ray against the mesh.
					block.AddComponent<MeshCollider>();
				}
			}
		Engine.Prefab(root);
		return root;
	}
}
