// The start's share of the engine: scene 0, the PRIDALIN assets Resources hands out, and scene 1, made in code as the scripts read them (art is blank).
using System.Reflection;
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Promotion;
using PRIDALIN.Tools;
using UnityStandardAssets.Utility;

public static class Scenes
{
	/// <summary>
	/// Eleven names, read in this order by two users: each language button in LanguageMenu takes
	/// its grid cell from its index, and the ten title textures in Game are named from it with one
	/// entry skipped (index 6 takes Languages[7], "Japanese", so "Hindi" gets no title texture).
	/// </summary>
	public static readonly string[] Languages = { "Arabic", "Chinese", "Dutch", "English", "French", "German", "Hindi", "Japanese", "Korean", "Russian", "Spanish" };

	/// <summary>
	/// Registers scenes 0 and 1 and the Resources assets with the engine stand-in (after Host.Reset).
	/// </summary>
	public static void Install()
	{
		Commands.Clear();
		// Only method delegates are passed here, so neither scene is built by these calls; Loading
		// and Game make their objects each time they are run.
		Host.RegisterScene(0, Loading);
		Host.RegisterScene(1, Game);
		// Assets is handed over directly rather than under a scene index, so it is not tied to
		// loading scene 0 or 1.
		Host.Build(Assets);
	}

	#region Helpers
	/// <summary>
	/// The parent is set before the local position and scale, so x, y, z and the scale are relative
	/// to the parent; with no parent they are world values. The test relies on UnityEngine.Object's
	/// bool conversion, so a null parent leaves the object at the root.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, float sx = 1, float sy = 1, float sz = 1)
	{
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(sx, sy, sz);
		return go;
	}

	// A blank quad (a renderer with its own material).
	static GameObject Quad(string name, Transform parent, float x, float y, float z = 5, float sx = 1, float sy = 1, float sz = 1)
	{
		// The default z of 5 puts quads in front of a camera placed at z -10 or z 0 and well
		// inside its near and far planes.
		var go = Obj(name, parent, x, y, z, sx, sy, sz);
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
		return go;
	}

	// A quad with a collider: tappable, or hit by triggers.
	static GameObject Box(string name, Transform parent, float x, float y, float z = 5, float sx = 1, float sy = 1, float sz = 1)
	{
		var go = Quad(name, parent, x, y, z, sx, sy, sz);
		go.AddComponent<BoxCollider>();
		return go;
	}

	// A UI button: UIScript.PressedButton gets "Press_" + its name.
	static GameObject Btn(string name, Transform parent, float x, float y, float z = 5, float sx = 2, float sy = 0.8f)
	{
		// Only the x and y size are passed on, so a button's z scale stays 1; the default size is
		// 2 by 0.8.
		var go = Box(name, parent, x, y, z, sx, sy);
		go.AddComponent<Button_Script>();
		return go;
	}

	static TextMesh Label(string name, Transform parent, float x, float y, string text = "", float z = 5)
	{
		var go = Obj(name, parent, x, y, z);
		// The MeshRenderer is added before the TextMesh, so Engine.AddComponent finds a Renderer
		// already there and does not add a second one for the text.
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
		var t = go.AddComponent<TextMesh>();
		t.text = text;
		// A character size of 0.1 at font size 30 keeps labels small next to the 1-unit quads
		// around them.
		t.characterSize = 0.1f;
		t.fontSize = 30;
		return t;
	}

	/// <summary>
	/// Returns the same object so it can wrap a creation expression, as in Off(Btn(...)), and leave
	/// it inactive.
	/// </summary>
	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static Camera Cam(string name, Transform parent, float x, float y, float z, float orthoSize, float depth)
	{
		var cam = Obj(name, parent, x, y, z).AddComponent<Camera>();
		// An orthoSize of 0 means a perspective camera, as the main camera of scene 1 uses; any
		// positive size gives an orthographic one of that half-height.
		cam.orthographic = orthoSize > 0;
		cam.orthographicSize = orthoSize;
		cam.nearClipPlane = 0.3f;
		// The far plane is also the length of the tap raycast in Engine.MouseHit, so an
		// orthographic camera only hits colliders less than 50 units in front of it, and a
		// perspective one less than 400.
		cam.farClipPlane = orthoSize > 0 ? 50 : 400;
		cam.depth = depth;
		return cam;
	}

	/// <summary>
	/// Every call makes a new material named after its object, so no two renderers built here share
	/// one.
	/// </summary>
	static Material Mat(string name) => new Material(Shader.Find("Unlit/Texture")) { name = name };

	static ParticleSystem Particles(string name, Transform parent = null) => Obj(name, parent).AddComponent<ParticleSystem>();

	/// <summary>
	/// One mono, non-streamed channel at 44100 Hz, with the sample count truncated to an int: 0.2
	/// seconds gives 8820 samples, 60 seconds gives 2646000.
	/// </summary>
	static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

	static AudioClip[] Clips(string name, int n)
	{
		var a = new AudioClip[n];
		// Names are numbered from 1, each clip 2 seconds long: Clips("clip_GameOver", 4) gives
		// clip_GameOver1 to clip_GameOver4.
		for (int i = 0; i < n; i++) a[i] = Clip(name + (i + 1), 2);
		return a;
	}

	static GameObject Asset(string path, GameObject go)
	{
		// Every asset is passed to Host.Prefab; only those with a path are also registered by it,
		// so a null path from Pre makes a prefab that can't be loaded by name.
		Host.Prefab(go);
		if (path != null) Host.RegisterAsset(path, go);
		return go;
	}

	// A popup of a screen: a background named Quad (UIScript ignores "Press_Quad") that holds back taps.
	static GameObject Popup(string name, Transform screen, string text, params string[] buttons)
	{
		// The popup root sits at the screen's own origin, so the popup is centred on the screen
		// that holds it.
		var p = Obj(name, screen, 0, 0, 0);
		// The background sits at z 4, behind the popup's buttons and text at z 3 but in front of
		// the screen's own buttons at z 5, so a tap inside the 5 by 4.5 area hits a popup button
		// or this quad and never what lies beneath.
		Btn("Quad", p.transform, 0, 0, 4, 5, 4.5f);
		Label(name + "_Text", p.transform, 0, 1.2f, text, 3);
		// Buttons stack downward 1.1 apart from y -0.2, so a second button lands at y -1.3.
		for (int i = 0; i < buttons.Length; i++) Btn(buttons[i], p.transform, 0, -0.2f - i * 1.1f, 3);
		// Every popup is built inactive and stays hidden until something shows it.
		return Off(p);
	}

	// SmoothFollow's fields are private and serialized, as the editor sets them.
	static void Set(object o, string field, object value) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
	#endregion

	#region Scene 0, the loading scene
	static void Loading()
	{
		// The whole loading scene is built around y 100, and only this camera is tagged MainCamera
		// in scene 0.
		Cam("Main Camera", null, 0, 100, -10, 5, 0).tag = "MainCamera";
		Quad("Splash", null, 0, 100, 1).AddComponent<SetSplashAsLoading>();
		var promo = Obj("PRIDALINPromotion", null, 0, 100, 0);
		var p = promo.AddComponent<PRIDALINPromotion>();
		p.loadingText = Label("LoadingText", promo.transform, 0, -3, "", 0);
		// The loader bar is a 4 by 0.2 quad placed just below the loading text at y -3.
		p.loaderScaler = Quad("Loader", promo.transform, 0, -3.8f, 0, 4, 0.2f).transform;
		LanguageMenu();
	}

	// PRIDALINMultiLanguageMenu hides itself in its Start and is kept across loads.
	static void LanguageMenu()
	{
		// The menu sits at y 200, away from the loading scene; its own camera, at depth 10, draws
		// over the main camera at depth 0.
		var m = Obj("PRIDALINMultiLanguageMenu", null, 0, 200, 0);
		Cam("MultiLanguageMenuCamera", m.transform, 0, 0, -10, 5, 10);
		Quad("BG", m.transform, 0, 0, 2, 6, 11);
		var content = Obj("Content", m.transform);
		var btns = Obj("Btns", content.transform);
		Quad("_Frame", btns.transform, 0, 0, 0.5f);
		var menu = m.AddComponent<PRIDALINMultiLanguageMenu>();
		menu.LanguageBtns = new Transform[Languages.Length];
		for (int i = 0; i < Languages.Length; i++)
			menu.LanguageBtns[i] = Box("Language_L_" + Languages[i], btns.transform, i % 2 * 2.6f - 1.3f, 3 - i / 2 * 1.1f, 0, 2.4f, 0.9f).transform;
		// Both close buttons share one name and differ only in their mirrored positions, (2.2,
		// 4.4) for portrait and (4.4, 2.2) for landscape.
		menu.PortraitClose = Box("Language_CloseBtn", content.transform, 2.2f, 4.4f, 0, 0.8f, 0.8f);
		menu.LandscapeClose = Box("Language_CloseBtn", content.transform, 4.4f, 2.2f, 0, 0.8f, 0.8f);
		menu.patchUnsupportedLanguages = m.AddComponent<PatchUnsupportedLanguages>();
	}
	#endregion

	#region Assets for Resources.Load and PRIDALINSingleton
	static void Assets()
	{
		// The HUD is placed far from every scene, and its camera has the highest depth built here,
		// 30, above the popups' 20.
		var hud = Obj("PRIDALIN_HUD", null, -1000, -1000, -1000);
		Cam("Camera_PRIDALINHUD", hud.transform, 0, 0, -10, 5, 30);
		var h = hud.AddComponent<AISHUD>();
		h.BG = Quad("BG", hud.transform, 0, 0, 2, 6, 11);
		h.ProcessingSymbol = Quad("ProcessingSymbol", hud.transform, 0, 0.8f, 1, 2, 2);
		// The processing and status symbols share one position and size and overlap exactly.
		h.StatusSymbol = Quad("StatusSymbol", hud.transform, 0, 0.8f, 1, 2, 2);
		h.MessageOfHud = Label("MessageOfHud", hud.transform, 0, -1, "", 1);
		Asset("PRIDALIN_HUD", hud);
		foreach (var n in new[] { "HUD_BG", "HUD_STATUS", "HUD_PROCESSING" })
			Host.RegisterAsset("Materials/" + n, Mat(n));

		// PRIDALINStartAlert: the children its OnDrawGizmos wires up; the Label_Text colliders get the button names in SetUp.
		var alert = Obj("PRIDALINStartAlert", null, 500, 0, 0);
		var a = alert.AddComponent<PRIDALINStartAlert>();
		a.ThisCamera = Cam("Camera", alert.transform, 0, 0, -10, 5, 20);
		a.CommonParent = Obj("CommonParent", alert.transform, 0, 0, -1.651632f).transform;
		a.MainBGRenderer = Quad("PRIDALINStartAlert_BG", a.CommonParent, 0, 0, 2, 5, 5).GetComponent<Renderer>();
		a.TitleRenderer = Quad("PRIDALINStartAlert_UpperPanel", a.CommonParent, 0, 2, 1, 5, 1).GetComponent<Renderer>();
		a.Title = Label("PRIDALINStartAlert_Title_Text", a.CommonParent, 0, 2, "", 0);
		a.Message = Label("PRIDALINStartAlert_Message", a.CommonParent, 0, 0.5f, "", 0);
		var abtns = Obj("Btns", a.CommonParent, 0, -1.5f, 0).transform;
		a.ButtonRenderer = Quad("PRIDALINStartAlert_No_Btn", abtns, -1.2f, 0, 1, 2, 0.8f).GetComponent<Renderer>();
		Quad("PRIDALINStartAlert_Yes_Btn", abtns, 1.2f, 0, 1, 2, 0.8f);
		// GetChild relies on creation order: child 0 is the No button made first at x -1.2, and
		// child 1 is the Yes button at x 1.2.
		a.No = Label("Label_Text", abtns.GetChild(0), 0, 0, "", -0.5f);
		a.Yes = Label("Label_Text", abtns.GetChild(1), 0, 0, "", -0.5f);
		// The colliders go on the labels, at local z -0.5 in front of their button quads, because
		// Label adds no collider and the button quads are plain Quads.
		a.No.gameObject.AddComponent<BoxCollider>();
		a.Yes.gameObject.AddComponent<BoxCollider>();
		a.MaxMessageSize = 4.5f;
		Asset("PRIDALINStartAlert", alert);

		// The four popups sit at x 600, 700, 800 and 900, apart from each other and from both
		// scenes, each drawn by its own camera at depth 20.
		var image = PopupAsset("PRIDALINImagePopUp", 600, "Camera");
		Box("PRIDALINImagePopup_ImageBG", image.transform, 0, 0, 1, 4.5f, 6);
		Box("PRIDALINImagePopup_CloseButton", image.transform, 2, 3.3f, 0, 0.7f, 0.7f);
		// The popup script is added only after Asset has been called for the finished object.
		Asset("PRIDALINImagePopUp", image).AddComponent<PRIDALINImagePopUp>();

		var more = PopupAsset("PRIDALINMorePopUp", 700, "Camera_PRIDALINMore");
		Box("MorePop_CloseButton", more.transform, 2, 3.8f, 0, 0.7f, 0.7f);
		var setup = more.AddComponent<PRIDALINMorePopup_Setup>();
		// Portrait shows four slots in two columns, landscape six in three.
		setup.portrait = Slots("Portrait", more.transform, 4, 2);
		setup.landscape = Slots("Landscape", more.transform, 6, 3);
		Asset("PRIDALINMorePopUp", more).AddComponent<PRIDALINMorePopUp>().newMaxMessageSize = 2.2f;

		var list = PopupAsset("PRIDALINListAlert", 800, "Camera");
		Box("PRIDALINListAlert_CloseButton", list.transform, 2, 3.8f, 0, 0.7f, 0.7f);
		// The list alert gets three slots in a single column, a vertical list.
		Slots("List", list.transform, 3, 1);
		Asset("PRIDALINListAlert", list).AddComponent<PRIDALINListAlert>();

		var exit = PopupAsset("PRIDALINExitPopup", 900, "Camera");
		// The only fixed text among these assets, placed above the Yes and No boxes at y -1.
		Label("PRIDALINExit_Text", exit.transform, 0, 1, "Exit game?", 0);
		Box("PRIDALINExit_Yes_Btn", exit.transform, -1.2f, -1, 0, 2, 0.8f);
		Box("PRIDALINExit_No_Btn", exit.transform, 1.2f, -1, 0, 2, 0.8f);
		Asset("PRIDALINExitPopup", exit).AddComponent<PRIDALINExitPopup>();
	}

	// A PRIDALIN popup far from the rest, seen only by its own camera.
	static GameObject PopupAsset(string name, float x, string camera)
	{
		// Each popup gets an orthographic camera at local z -10 with half-height 5, and a 5.4 by 9
		// background at z 2 behind its content; the caller adds the rest and registers it.
		var go = Obj(name, null, x, 0, 0);
		Cam(camera, go.transform, 0, 0, -10, 5, 20);
		Quad(name + "_BG", go.transform, 0, 0, 2, 5.4f, 9);
		return go;
	}

	// Icon slots for PopupIconElements: the slot carries the collider, its children the download mark, icon and title.
	static GameObject Slots(string name, Transform parent, int n, int columns)
	{
		var layout = Obj(name, parent);
		for (int i = 0; i < n; i++)
		{
			// Columns are centred about x 0 and rows run down from y 2: with three columns, slot 4
			// is column 1, x (1 - 1) * 2.6 = 0, row 1, y -0.8; with two columns, slot 1 is at x (1
			// - 0.5) * 2.6 = 1.3, y 2.
			var slot = Box("Slot" + i, layout.transform, (i % columns - (columns - 1) / 2f) * 2.6f, 2 - i / columns * 2.8f, 0);
			// The collider is widened to 2.4 by 2.6, larger than the 1-unit quad, so taps anywhere
			// over the slot, including its icon and title, reach it.
			slot.GetComponent<BoxCollider>().size = new Vector3(2.4f, 2.6f, 0.2f);
			// GameDownload is an empty object that only marks a position in the slot's lower
			// right.
			Obj("GameDownload", slot.transform, 0.8f, -0.8f, 0);
			Quad("GameIcon", slot.transform, 0, 0.4f, 0.1f, 1.4f, 1.4f);
			Label("GameTitle", slot.transform, 0, -0.8f, "", -0.1f);
		}
		return layout;
	}
	#endregion

	#region Scene 1, the game
	static void Game()
	{
		// The PlayerPrefManager is the first object of scene 1.
		Obj("PlayerPrefManager").AddComponent<PlayerPrefManager>();

		var sound = Obj("SoundManager").AddComponent<SoundManager>();
		// All four audio sources share the SoundManager's object; each field keeps its own source.
		sound.as_bg = sound.gameObject.AddComponent<AudioSource>();
		sound.as_sfx = sound.gameObject.AddComponent<AudioSource>();
		sound.as_car = sound.gameObject.AddComponent<AudioSource>();
		sound.as_vocals = sound.gameObject.AddComponent<AudioSource>();
		sound.as_bg.clip = Clip("clip_BG", 60);
		// The chained assignment gives the car source and clip_Car the same 5-second clip.
		sound.as_car.clip = sound.clip_Car = Clip("clip_Car", 5);
		sound.clip_PlayButton = Clip("clip_PlayButton");
		sound.clip_OtherButton = Clip("clip_OtherButton");
		sound.clip_Coin = Clip("clip_Coin");
		sound.clip_Blast = Clip("clip_Blast");
		sound.clip_Particle = Clip("clip_Particle");
		sound.clip_Appreciation = Clips("clip_Appreciation", 9);

		// The UI camera: its position is the screen shown (UIScript, AndroidManager).
		var uiCam = Cam("UICamera", null, 100, -11, 0, 5, 1);
		var ui = uiCam.gameObject.AddComponent<UIScript>();
		uiCam.gameObject.AddComponent<AndroidManager>().UICamera = uiCam.transform;
		// The AISUIScript sits on the same camera as the UIScript, which holds it through
		// pridalinUiScript.
		var ais = ui.pridalinUiScript = uiCam.gameObject.AddComponent<AISUIScript>();
		ui.clip_GameOver = Clips("clip_GameOver", 4);
		ui.clip_ReadyForRace = Clips("clip_ReadyForRace", 2);
		ui.clip_321go = Clip("clip_321go", 4);
		ui.clip_Congrats = Clip("clip_Congrats", 2);
		ui.clip_Title = Clip("clip_Title", 2);

		// An orthoSize of 0 makes this the perspective camera, with a far plane of 400;
		// SmoothFollow, added below, moves it.
		var main = Cam("Main Camera", null, 0, -12, -20, 0, 0);
		main.fieldOfView = 60;
		main.tag = "MainCamera";

		// Home (100,-11)
		var home = Obj("HomeScreen", null, 100, -11, 0).transform;
		ais.TitleGo = Btn("Title", home, 0, 3, 5, 4, 1.5f);
		ais.TitleArray = new Texture2D[10];
		for (int i = 0; i < 10; i++) ais.TitleArray[i] = new Texture2D(4, 4) { name = "Title_" + Languages[i < 6 ? i : i + 1] };
		Btn("btnPlay_HomeScreen", home, 0, 0.8f);
		Btn("Garage_HomeScreen", home, -1.2f, -0.4f);
		ais.ShopButton = Btn("btnShop_HomeScreen", home, 1.2f, -0.4f);
		Btn("Localizationbtn", home, -1.2f, -1.6f);
		// A Box, not a Btn, so it gets no Button_Script; the same object goes to both
		// ui.MoreButton and ais.MoreBtn.
		var more = Box("MoreButton", home, 1.2f, -1.6f, 5, 1.2f, 1.2f);
		more.AddComponent<MoreBtnEvent>();
		ui.MoreButton = ais.MoreBtn = more;
		ais.moreBtnRenderr = more.GetComponent<Renderer>();
		var homeCars = new GameObject[5];
		for (int i = 0; i < 5; i++) homeCars[i] = Quad("HomeCar" + (i + 1), home, 0, -3.2f, 5, 1.5f, 0.8f);
		// The five home-screen cars share one spot and only the first stays active; the same array
		// is handed to GarageManager below.
		for (int i = 1; i < 5; i++) Off(homeCars[i]);
		var coinBar = Obj("CoinBar_HomeScreen", home, 2.8f, 5, 4);
		coinBar.AddComponent<RepositionTopRight>().cam = uiCam;
		ui.txtTotalCoinHomescreen = Label("txtTotalCoinHomescreen", coinBar.transform, -1.2f, -0.5f, "", 0);
		var soundBar = Obj("SoundBar_HomeScreen", home, -2.8f, -5, 4);
		// The coin bar and the sound bar each get the UI camera for their reposition scripts.
		soundBar.AddComponent<RepositionBottomLeft>().cam = uiCam;
		// The home screen's sound button toggles sound as the options one does.
		var soundHome = Btn("btnVolume_OptionScreen", soundBar.transform, 0.6f, 0.6f, 0, 0.8f, 0.8f);
		for (int i = 0; i < 2; i++)
		{
			// Two stars at x -2 and x 2 (i * 4 - 2); only the second has doScale set.
			var star = Quad("Star", home, i * 4 - 2, 4.3f, 6, 0.4f, 0.4f).AddComponent<RandomAnimation>();
			star.jumpParameters = new JumpParameters();
			// The jump curve rises from 0 to 1 at the midpoint and falls back to 0 by time 1.
			star.jumpParameters.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
			star.jumpParameters.JumpTime = 1;
			star.jumpParameters.MaxJumpHeight = 0.3f;
			star.rotateParameters = new RotateParameters();
			star.scaleParameters = new ScaleParameters { doScale = i == 1, curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.2f)) };
		}
		var cloud = Quad("Cloud", home, -2, 2, 7, 1, 0.5f).AddComponent<MoveTransform>();
		// The cloud is set to move along +x at a speed of 0.05.
		cloud.direction = Vector3.right;
		cloud.Speed = 0.05f;

		// Play area (100,0)
		var play = Obj("PlayScreen", null, 100, 0, 0).transform;
		// The pause button starts hidden; CarMove gets it through PauseButton.
		var pauseBtn = Off(Btn("Pausebtn", play, 2.2f, 4.3f, 5, 0.8f, 0.8f));
		var tapToStart = Label("TapToStart", play, 0, -1, "Tap to Start");
		var score = Label("Score", play, -2, 4.3f, "0");
		var coins = Label("Coins", play, 0, 4.3f, "0");
		ui.PlayerHealth = Quad("PlayerHealth", play, -1.5f, 3.7f, 5, 2, 0.2f);
		var lowArmor = Label("LowArmor", play, 0, 2.6f, "Low Armour");
		Off(lowArmor.gameObject);
		// The red shade spans 6 by 11 at z 9, behind the other play-screen items, and starts
		// hidden; every player car's health manager shares it.
		var redShade = Off(Quad("RedShade", play, 0, 0, 9, 6, 11));
		// The X2 marker starts hidden and is shared by every player car through X2Texture.
		var x2 = Off(Quad("X2", play, 1.5f, 3.7f, 5, 0.6f, 0.6f));
		x2.AddComponent<RotateX2>();
		ui.CounDowntxt = Label("CounDowntxt", play, 0, 1, "");
		Off(ui.CounDowntxt.gameObject);
		var hand = Quad("HandIndication", null, 100, -2.6f, 2.92f, 0.6f, 0.6f);

		// The mission popup slides from y 6 to 3.5 (MissionManager moves it in world space).
		var mm = Obj("MissionManager").AddComponent<MissionManager>();
		// A linear curve from 0 to 1.
		mm.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		// The mission board and the mission-over board are root objects built at the same point,
		// (100, 6, 8).
		mm.MissionBoard = Obj("MissionBoard", null, 100, 6, 8);
		Quad("MissionBoard_BG", mm.MissionBoard.transform, 0, 0, 0.5f, 5, 1.8f);
		mm.txtMission1_Popup = Label("txtMission1_Popup", mm.MissionBoard.transform, 0, 0.5f, "", 0);
		mm.txtMission2_Popup = Label("txtMission2_Popup", mm.MissionBoard.transform, 0, 0, "", 0);
		mm.txtMission3_Popup = Label("txtMission3_Popup", mm.MissionBoard.transform, 0, -0.5f, "", 0);
		mm.MissionOverBoard = Obj("MissionOverBoard", null, 100, 6, 8);
		Quad("MissionOverBoard_BG", mm.MissionOverBoard.transform, 0, 0, 0.5f, 5, 1.8f);
		Label("MissionOverBoard_Text", mm.MissionOverBoard.transform, 0, 0, "Mission Complete", 0);

		// Pause (109,0)
		var pause = Obj("PauseScreen", null, 109, 0, 0).transform;
		// MissionManager keeps a second set of the three mission texts for the pause screen, apart
		// from those on the board.
		mm.txtMission1_PauseScreen = Label("txtMission1_PauseScreen", pause, 0, 3.5f);
		mm.txtMission2_PauseScreen = Label("txtMission2_PauseScreen", pause, 0, 3);
		mm.txtMission3_PauseScreen = Label("txtMission3_PauseScreen", pause, 0, 2.4f);
		Btn("Playbtn_PauseScreen", pause, 0, 1);
		Btn("btnOption_PauseScreen", pause, 0, -0.2f);
		Btn("Quitbtn_PauseScreen", pause, 0, -1.4f);

		// Options (119,0)
		var options = Obj("OptionScreen", null, 119, 0, 0).transform;
		// This button has the same name as the home screen's sound button; OptionMAnager gets
		// both, with the on and off materials.
		var soundOpt = Btn("btnVolume_OptionScreen", options, 0, 1);
		Btn("btnMission_OptionScreen", options, 0, -0.2f);
		Btn("btnDone_OptionScreen", options, 0, -1.4f);
		var opt = Obj("OptionMAnager").AddComponent<OptionMAnager>();
		opt.btnSound_HomeScreen = soundHome;
		opt.btnSound_OptionScreen = soundOpt;
		opt.matOn = Mat("SoundOn");
		opt.matOff = Mat("SoundOff");

		// Missions (119,-11)
		var missions = Obj("MissionScreen", null, 119, -11, 0).transform;
		mm.MissionText = Label("MissionText", missions, 0, 4, "MISSION");
		mm.MissionText1 = Label("MissionText1", missions, 0, 2.8f);
		mm.MissionText2 = Label("MissionText2", missions, 0, 2.2f);
		mm.MissionText3 = Label("MissionText3", missions, 0, 1.5f);
		Btn("btnSkip_MissionScreen", missions, 0, -1);
		Btn("btnDone_MissionScreen", missions, 0, -2.2f);
		// Both popups on the mission screen get their own button names, so UIScript can tell them
		// apart by their "Press_" names.
		ui.MissionSkipScreen = Popup("MissionSkipScreen", missions, "Skip for 500 coins?", "btnSkip_SkipScreen", "btnClose_SkipScreen");
		ui.NoCoinScreen = Popup("NoCoinScreen", missions, "Not enough coins", "btnDone_NoCoinScreen", "btnClose_NocoinScreen");

		// Garage (109,-11); GarageManager stands on its background, whose visibility it follows.
		var garage = Obj("GarageScreen", null, 109, -11, 0).transform;
		var gm = Quad("Garage_BG", garage, 0, 0, 9, 5.6f, 10).AddComponent<GarageManager>();
		gm.PlayerCar = new GameObject[5];
		// Only GarageCar1 is left active; the other four are built hidden.
		for (int i = 0; i < 5; i++) gm.PlayerCar[i] = i == 0 ? Quad("GarageCar1", garage, 0, 2, 5, 2, 1) : Off(Quad("GarageCar" + (i + 1), garage, 0, 2, 5, 2, 1));
		gm.PlayerCar_HomeScreen = homeCars;
		gm.carLock = Quad("CarLock", garage, 0, 2, 4, 0.8f, 0.8f);
		gm.BuyButton = Btn("btnPurchageCar1_GarageScreen", garage, 0, 0.6f);
		gm.BuyButtonText = Label("BuyButtonText", gm.BuyButton.transform, 0, 0, "500", -0.2f);
		// The label is a child of the 2 by 0.8 buy button, so this scale cancels the button's: 2 ×
		// 0.5 = 1 and 0.8 × 1.25 = 1, and the text keeps its normal world size.
		gm.BuyButtonText.transform.localScale = new Vector3(0.5f, 1.25f, 1);
		gm.btnPrv = Btn("prvCar_GarageScreen", garage, -2.2f, 2, 5, 0.8f, 0.8f);
		gm.btnNext = Btn("NextCar_GarageScreen", garage, 2.2f, 2, 5, 0.8f, 0.8f);
		Btn("Mission_GarageScreen", garage, 0, -0.8f);
		Btn("btnDone_GarageScreen", garage, 0, -2);
		ui.txtTotalCoinGaragescrn = Label("txtTotalCoinGaragescrn", garage, 1.5f, 4.3f);
		// One popup object serves both GarageManager's NoCoinScreen and UIScript's buyCarNoCoin.
		gm.NoCoinScreen = ui.buyCarNoCoin = Popup("buyCarNoCoin", garage, "Not enough coins", "btnDone_NoCoinScreen_Garage", "btnClose_NocoinScreenGarage");

		// Shop (100,-22)
		var shop = Obj("ShopScreen", null, 100, -22, 0).transform;
		ais.PurchaseText = Label("PurchaseText", shop, 0, 2.2f, "Remove Ads");
		ais.RemoveAdsBtn = Btn("btnPurchase_ShopScreen", shop, 0, 1.2f);
		ais.PriceTextmesh = Label("PriceTextmesh", shop, 0, 0.4f, "$1.99").gameObject;
		// The price and "Purchased" labels share one spot, and only the price starts shown.
		ais.PurchsedTextmesh = Off(Label("PurchsedTextmesh", shop, 0, 0.4f, "Purchased").gameObject);
		Btn("btnRestore_ShopScreen", shop, 0, -0.6f);
		Btn("btnHome_ShopScreen", shop, 0, -2);

		// Save me (90,0)
		var saveMe = Obj("SaveMeScreen", null, 90, 0, 0).transform;
		ui.txtCountSavemeScreen = Label("txtCountSavemeScreen", saveMe, 0, 2, "3");
		Btn("Playbtn_SaveMeScreen", saveMe, 0, 0);
		ui.btnPlaySaveMetxt = Label("btnPlaySaveMetxt", saveMe, 0, -0.7f, "100");
		ui.SaveMeNoCoinScreen = Popup("SaveMeNoCoinScreen", saveMe, "Not enough coins", "btnDone_NoCoinScreen_saveme", "btnClose_NocoinScreenSaveMe");

		// Game over (90,-11)
		var over = Obj("GameOverScreen", null, 90, -11, 0).transform;
		ui.txtTotalCoinGOscrn = Label("txtTotalCoinGOscrn", over, 1.5f, 4.3f);
		ui.distTraveltxt = Label("distTraveltxt", over, 0, 3.4f);
		ui.EnemyScrtxt = Label("EnemyScrtxt", over, 0, 2.8f);
		ui.CoinCollectedtxt = Label("CoinCollectedtxt", over, 0, 2.2f);
		ui.Bonustxt = Label("Bonustxt", over, 0, 1.6f);
		ui.TotalScoretxt = Label("TotalScoretxt", over, 0, 1);
		ui.HighScoretxt = Label("HighScoretxt", over, -1, 0.3f);
		ui.NewHScoretxt = Label("NewHScoretxt", over, 1.3f, 0.3f, "New High Score!");
		// The high-score label is added while the new-high-score text is still active; the text is
		// hidden on the next line.
		ui.NewHScoretxt.gameObject.AddComponent<NewHighscore>()._HighScore = ui.HighScoretxt.transform;
		Off(ui.NewHScoretxt.gameObject);
		Btn("btnDone_GO_scrn", over, -1.2f, -1.2f);
		Btn("btnReStart_GO_scrn", over, 1.2f, -1.2f);
		Btn("MoreApp", over, 0, -2.4f);

		var pm = Obj("ParticleManager").AddComponent<ParticleManager>();
		// The three particle systems are children of the ParticleManager's object.
		pm.TankFireParticle = Particles("TankFireParticle", pm.transform);
		pm.PlayerCarFire = Particles("PlayerCarFire", pm.transform);
		pm.PlayerSaveParticle = Particles("PlayerSaveParticle", pm.transform);

		// The player rig: CarMove moves it forward, CreateList follows its z; the main camera follows it.
		var rig = Obj("Player", null, 0, 0, -7);
		var cm = rig.AddComponent<CarMove>();
		var cl = cm.CreateListScript = rig.AddComponent<CreateList>();
		// The camera target uses the same local point, (0, -22, 9), as every player car below, so
		// the camera follows wherever the car is.
		var camTarget = Obj("CameraTarget", rig.transform, 0, -22, 9);
		var follow = main.gameObject.AddComponent<SmoothFollow>();
		// Each field name here must match SmoothFollow's private field exactly, or Set throws.
		Set(follow, "target", camTarget.transform);
		Set(follow, "rotationDamping", 3f);
		Set(follow, "heightDamping", 2f);
		Set(follow, "distance", 22f);
		Set(follow, "height", 10f);
		cm.CarArr = new Transform[5];
		cm.emptyBulletArr = new GameObject[5];
		cm.emptyBulletLeftArr = new GameObject[5];
		cm.emptyBulletRightArr = new GameObject[5];
		// The two distance labels are root objects at world x -7.6 and 4.2, shared by every car.
		var distance = Label("DistaceDisplay", null, -7.6f, -22, "", 2);
		var distance1 = Label("DistaceDisplay1", null, 4.2f, -22, "", 2);
		distance.gameObject.AddComponent<SideDistanceDisplay>();
		distance1.gameObject.AddComponent<SideDistanceDisplay>();
		for (int i = 0; i < 5; i++)
		{
			// All five cars share one spot and the tag playerCar; cars 2 to 5 are hidden at the
			// end of each pass, leaving car 1 active.
			var car = Box("PlayerCar" + (i + 1), rig.transform, 0, -22, 9, 2, 1.5f, 4);
			car.tag = "playerCar";
			cm.CarArr[i] = car.transform;
			// The bullet points are local to a car scaled 2 by 1.5 by 4, so z 0.75 puts them 3
			// units ahead of its centre, and x ±0.3 puts the side ones 0.6 to either side.
			cm.emptyBulletArr[i] = Obj("Bullet", car.transform, 0, 0, 0.75f);
			cm.emptyBulletLeftArr[i] = Obj("BulletLeft", car.transform, -0.3f, 0, 0.75f);
			cm.emptyBulletRightArr[i] = Obj("BulletRight", car.transform, 0.3f, 0, 0.75f);
			var c = car.AddComponent<Car>();
			c.cam = main.transform;
			// Every car shares the rig's CreateList, X2 marker, coin and score labels and the two
			// distance labels.
			c.pCar = cl;
			c.X2Texture = x2;
			c.coin = coins;
			c.scoreDisplay = score;
			c.magnet = Particles("Magnet", car.transform);
			c.BoostParticle = Particles("Boost", car.transform);
			c.DistaceDisplay = distance;
			c.DistaceDisplay1 = distance1;
			var ph = car.AddComponent<PlayerHealthManager>();
			ph.carFire = Particles("CarFire", car.transform);
			// Every car's health manager drives the same health bar, red shade and low-armour
			// label.
			ph.PlayerHealth = ui.PlayerHealth;
			ph.redShade = redShade;
			ph.LowArmor = lowArmor;
			if (i > 0) Off(car);
		}
		// The current car and its bullet points must be those of car 1, the only car left active.
		cm.car = cm.CarArr[0];
		cm.emptyBullet = cm.emptyBulletArr[0];
		cm.emptyBulletLeft = cm.emptyBulletLeftArr[0];
		cm.emptyBulletRight = cm.emptyBulletRightArr[0];
		cm.TapToStart = tapToStart;
		cm.PauseButton = pauseBtn;
		cm.HandIndication = hand;
		cm.clip_Bullet = Clip("clip_Bullet", 0.2f);
		cm.clip_Tank = Clip("clip_Tank", 2);
		cm.clip_Missile = Clip("clip_Missile", 2);
		cm.clip_Obstacle = Clip("clip_Obstacle", 2);
		cm.clip_ShootEnemy = Clips("clip_ShootEnemy", 3);
		// Five x values, symmetric about 0.
		cl.rndArr = new[] { -6.5f, -3.3f, 0f, 3.3f, 6.5f };

		// The tank (CarMove.TankStart shows it 200 ahead after z 4000).
		var tank = Box("Tank", null, 0, -22, 0, 4, 2, 5);
		tank.tag = "EnemyTank";
		var tm = tank.AddComponent<TankManage>();
		tm.clip_HitTank = Clip("clip_HitTank", 2);
		tm.look = cm.CarArr;
		tm.top = Obj("Top", tank.transform, 0, 0.6f, 0).transform;
		tm.tankBulletEmpty = Obj("TankBulletEmpty", tm.top, 0, 0, 0.6f);
		// Local to the 4 by 2 by 5 tank, this bar's world size is 4 × 0.066 ≈ 0.26 by 2 × 0.05 =
		// 0.1.
		tm.tankHealth = Quad("TankHealth", tank.transform, 0, 1, 0, 0.066f, 0.05f).transform;
		tm.tankKill = Particles("TankKill", tank.transform);
		tm.TankScoretxt = Label("TankScoretxt", null, 0, -22, "+500", 0);
		Off(tm.TankScoretxt.gameObject);
		// Only the first car is handed over here, while look holds the whole car array.
		tm.car = cm.car.gameObject;
		tm.eTank = cl;
		// The tank starts hidden.
		cm.tank = Off(tank);

		// What CreateList clones (assets, out of the scene).
		cl.bullet = Pre(Box("Bullet", null, 0, -22, 0, 0.3f, 0.3f, 1)).AddComponent<BulletFire>().gameObject;
		cl.enemyCarArr = new GameObject[7];
		float[] bars = { 1.05f, 0.84f, 0.77f, 1.17f, 1f, 0.955f, 12.5f };
		// bars[i] is the width of enemy car i's health bar; each car's tag equals its name.
		for (int i = 0; i < 7; i++) cl.enemyCarArr[i] = EnemyCarPrefab("enemyCar" + (i + 1), "enemyCar" + (i + 1), bars[i]);
		// The truck reuses the enemyCar1 tag and bar width.
		cl.enemyTruck = EnemyCarPrefab("enemyTruck", "enemyCar1", bars[0]);
		cl.roadMap = Pre(Quad("RoadMap", null, 1.2f, -22.5f, 0, 16, 0.1f, 194.95f));
		cl.coin = Pre(Pickup("Coin", "Coin"));
		cl.coin.AddComponent<CameraVisibleOrNot>(); // first: ManageCoin pools the coin when it leaves view
		cl.coin.AddComponent<ManageCoin>();
		cl.PowerArr = new GameObject[5];
		cl.enemyCarPowerArr = new GameObject[5];
		string[] powers = { "Magnet", "Boost", "DoubleShoot", "DoubleScore", "Setting" };
		for (int i = 0; i < 5; i++)
		{
			// Each power yields two prefabs with the same tag: one with EnemyCarPower, and a
			// "Power_" one with Power.
			cl.enemyCarPowerArr[i] = Pre(Pickup(powers[i], powers[i]));
			cl.enemyCarPowerArr[i].AddComponent<EnemyCarPower>();
			cl.PowerArr[i] = Pre(Pickup("Power_" + powers[i], powers[i]));
			cl.PowerArr[i].AddComponent<Power>();
		}
		cl.roadBreak = Pre(Box("RoadBreak", null, 0, -22, 0, 3, 1.5f, 2));
		cl.roadBreak.tag = "Obstacle";
		cl.roadBreak.AddComponent<ObstacleManager>();
		// Unlike the other prefabs, the rocket is finished, including its particle child, before
		// Pre is called; the same holds for the bullet particle, tank bullet and Coin1 below.
		cl.rocket = Box("Rocket", null, 0, -22, 0, 0.8f, 0.8f, 3);
		cl.rocket.tag = "Rocket";
		cl.rocket.AddComponent<RocketFire>().RocketFireParticle = Particles("RocketFireParticle", cl.rocket.transform);
		Pre(cl.rocket);
		cl.FireEnemyCar = Particles("FireEnemyCar");
		Pre(cl.FireEnemyCar.gameObject).AddComponent<FireParticle>();
		cl.ObstacleFire = Particles("ObstacleFire");
		Pre(cl.ObstacleFire.gameObject);
		var bp = Box("BulletParticle", null, 0, -22, 0, 0.4f, 0.4f, 1.5f);
		bp.tag = "BulletParticle";
		cl.BulletsParticle = bp.AddComponent<ParticleSystem>();
		bp.AddComponent<BulletParticleManager>();
		Pre(bp);
		cl.eCarScrFire = Label("ScoreText", null, 0, -21, "", 0);
		cl.eCarScrFire.gameObject.AddComponent<ScoreDisplayECar>();
		Pre(cl.eCarScrFire.gameObject);
		cl.CoinX10 = Pre(Pickup("CoinX10", "CoinX10"));
		cl.CoinX10.AddComponent<Coin10XManager>();
		cl.rocketInd = Pre(Quad("RocketIndicator", null, 0, -18, 0, 1, 1));
		var tb = Box("TankBullet", null, 0, -22, 0, 0.5f, 0.5f, 1);
		tb.tag = "TankBullet";
		// The prefab is held through its Rigidbody, and Engine.Instantiate of a component returns
		// the matching component of the copy, so a clone comes back as its Rigidbody.
		cl.tankBullet = tb.AddComponent<Rigidbody>();
		tb.AddComponent<TankBulletManager>();
		Pre(tb);
		var c1 = Pickup("Coin1", "Coin");
		cl.coin1 = c1.AddComponent<Rigidbody>();
		c1.AddComponent<ManageCoin1>();
		Pre(c1);
	}

	/// <summary>
	/// A null path makes a prefab that is reachable only through the fields that hold it.
	/// </summary>
	static GameObject Pre(GameObject go) => Asset(null, go);

	static GameObject Pickup(string name, string tag)
	{
		// Pickups are 1-unit boxes at y -21, placed apart from the enemy cars at y -22.1 and the
		// other prefabs at y -22.
		var go = Box(name, null, 0, -21, 0, 1, 1, 1);
		go.tag = tag;
		return go;
	}

	// An enemy car with its health bar child (EnemyCar.eCarHealth points into each clone).
	static GameObject EnemyCarPrefab(string name, string tag, float bar)
	{
		var go = Box(name, null, 0, -22.1f, 0, 2, 1.5f, 4);
		go.tag = tag;
		// The health bar is a child of the car, 0.8 above its centre, and is built hidden.
		go.AddComponent<EnemyCar>().eCarHealth = Off(Quad("HealthBar", go.transform, 0, 0.8f, 0, bar, 0.05f));
		return Pre(go);
	}
	#endregion
}
