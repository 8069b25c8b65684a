// The example host: does the engine's part for the game's scripts. It builds the build's scenes in code, as
// their scene files would hold them, loads "Splash", runs frames and delivers the player's taps from standard
// input: "Object.method [argument]", "wait S" and "show".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {

	public const string RaceScene = "Race";

	/// <summary>
	/// Reads one command per line until standard input ends or a script calls Application.Quit,
	/// which sets Engine.quit; the flag is checked before each read, so a quit tap ends the loop
	/// without reading another line.
	/// </summary>
	static void Main () {
		Boot ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Do (line);
	}

	/// <summary>
	/// Registers the scenes under build indices 0, 1 and 4, then queues Splash and runs one frame:
	/// LoadLevel only sets Engine.pending, and the load, the building of the scene and its Awake
	/// and Start calls happen at the end of that frame, so without it no object would exist until
	/// the first wait.
	/// </summary>
	public static void Boot () {
		Engine.AddScene (0, "Splash", BuildSplash);
		Engine.AddScene (1, "AllScenes", BuildAllScenes);
		Engine.AddScene (4, RaceScene, BuildRace);
		Application.LoadLevel ("Splash");
		Engine.Frame ();
	}

	/// <summary>One line of input. A button wired to GameObject.SetActive is tapped as "Object.SetActive true".</summary>
	public static void Do (string line) {
		string[] words = line.Trim ().Split (' ', 2);
		// Blank lines and lines starting with # are dropped before the echo, so a command file can
		// carry comments.
		if (words [0] == "" || words [0].StartsWith ("#"))
			return;
		Console.WriteLine ("> " + line.Trim ());
		string argument = words.Length > 1 ? words [1] : null;
		int dot = words [0].IndexOf ('.');
		// The dot must follow at least one character to name a target; wait and show have no dot
		// and are matched by their whole word before a missing target is reported. Find here also
		// sees hidden objects and takes the newest of a name.
		GameObject target = dot > 0 ? GameObject.Find (words [0].Substring (0, dot)) : null;
		// For example "wait 0.5" runs ten frames of 0.05 s, "SelectionManager.vehiclesSelection 2"
		// sends the int 2, "SocailManager.SoundOff" sends null, and "Canvas.SetActive yes" hides
		// the canvas, since only the exact word true shows it. The wait number is read with the
		// invariant culture, so its decimal point is a dot on any machine.
		if (words [0] == "wait")
			Engine.Run (float.Parse (argument, CultureInfo.InvariantCulture));
		else if (words [0] == "show")
			Show ();
		else if (target == null)
			Console.WriteLine ("nothing here answers " + words [0]);
		else if (words [0].EndsWith (".SetActive"))
			target.SetActive (argument == "true");
		else
			target.SendMessage (words [0].Substring (dot + 1), int.TryParse (argument, out int number) ? number : argument);
	}

	static void Show () {
		// Only objects active in the hierarchy count, so a child of a hidden panel is left out
		// even when its own flag is on.
		List<GameObject> live = Engine.objects.Where (o => o.activeInHierarchy).ToList ();
		Console.WriteLine ("scene " + Engine.sceneName + ", time scale " + Time.timeScale + ", cash " + PlayerPrefs.GetInt ("playerCash") + ", volume " + AudioListener.volume);
		// Objects sharing a name are listed once with a count, as "Star x3" on the level complete
		// menu.
		Console.WriteLine ("  showing: " + string.Join (" ", live.GroupBy (o => o.name).Select (g => g.Count () > 1 ? g.Key + " x" + g.Count () : g.Key)));
		foreach (GameObject shown in live) {
			if (shown.GetComponent<Text> ())
				Console.WriteLine ("  " + shown.name + ": " + shown.GetComponent<Text> ().text);
			if (shown.GetComponent<Slider> ())
				Console.WriteLine ("  " + shown.name + " = " + shown.GetComponent<Slider> ().value);
		}
		string locked = string.Join (" ", live.Where (o => o.GetComponent<Button> () && !o.GetComponent<Button> ().interactable).Select (o => o.name));
		if (locked != "")
			Console.WriteLine ("  locked: " + locked);
		// FindObjectOfType sees only active objects and CarCam is built inactive, so this line
		// appears only once the race has shown the camera; it then reads objects named Player and
		// Body, which the race scene builds.
		BikeCamera camera = UnityEngine.Object.FindObjectOfType<BikeCamera> ();
		if (camera)
			Console.WriteLine ("  camera follows " + camera.target.name + ", player at " + GameObject.Find ("Player").transform.position + ", body at " + GameObject.Find ("Body").transform.localPosition);
	}

	/// <summary>
	/// The object's own flag is set before it is parented; a child left active under a hidden
	/// parent still stays out of sight, since showing goes by activeInHierarchy.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject made = new GameObject (name);
		made.SetActive (active);
		if (parent != null)
			made.transform.parent = parent.transform;
		return made;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new () {
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Numbers the copies from zero, so Many ("Truck", 4, ...) gives Truck0 to Truck3, the names
	/// the host and the tests look up.
	/// </summary>
	static GameObject[] Many (string name, int count, GameObject parent, bool active) {
		return Enumerable.Range (0, count).Select (i => Make (name + i, parent, active)).ToArray ();
	}

	static void BuildSplash () {
		Add<SplashManager> ("SplashManager");
	}

	/// <summary>
	/// Of the four panels under the canvas only StartMenu starts shown, and of the two sound
	/// buttons only SoundOffBtn, the look for sound on.
	/// </summary>
	static void BuildAllScenes () {
		GameObject canvas = Make ("Canvas");
		GameObject startMenu = Make ("StartMenu", canvas);
		GameObject shop = Make ("Shop", canvas, false);
		GameObject levelSelection = Make ("LevelSelection", canvas, false);
		GameObject loading = Make ("Loading", canvas, false);

		SocailManager social = Add<SocailManager> ("SocailManager");
		social.SoundOnBtn = Make ("SoundOnBtn", startMenu, false);
		social.SoundOffBtn = Make ("SoundOffBtn", startMenu);
		social.StartMenuScene = startMenu;
		social.ShopScene = shop;
		social.levelSelectionScene = levelSelection;
		social.loadingScene = loading;

		SelectionManager selection = Add<SelectionManager> ("SelectionManager");
		// Four trucks and four descriptions are built hidden and then the first of each is shown,
		// so the shop opens on truck 0.
		selection.vehicles = Many ("Truck", 4, shop, false);
		selection.descriptions = Many ("Description", 4, shop, false);
		selection.vehicles [0].SetActive (true);
		selection.descriptions [0].SetActive (true);
		selection.ShopScene = shop;
		selection.levelSelectionScene = levelSelection;
		selection.mMainMenu = startMenu;
		selection.Loading = loading;
		selection.levelName = RaceScene;

		LevelLockManager levels = Add<LevelLockManager> ("LevelLockManager");
		GameObject[][] stars = new GameObject[10][];
		GameObject[] buttons = new GameObject[10];
		// Each of the ten buttons, Level1 to Level10, gets a Label, a Lock and three hidden stars,
		// such as Level1Star0 to Level1Star2, as children.
		for (int i = 0; i < 10; i++) {
			buttons [i] = Add<Button> ("Level" + (i + 1), levelSelection).gameObject;
			Make ("Label" + (i + 1), buttons [i]);
			Make ("Lock" + (i + 1), buttons [i]);
			stars [i] = Many ("Level" + (i + 1) + "Star", 3, buttons [i], false);
		}
		// Skip (1) leaves nine buttons, Level2 to Level10, in levels.buttons; Level1's button is
		// not among them.
		levels.buttons = buttons.Skip (1).ToArray ();
		levels.OnStarsLevelOne = stars [0];
		levels.OnStarsLevelTwo = stars [1];
		levels.OnStarsLevelThree = stars [2];
		levels.OnStarsLevelFour = stars [3];
		levels.OnStarsLevelFive = stars [4];
		levels.OnStarsLevelSix = stars [5];
		levels.OnStarsLevelSeven = stars [6];
		levels.OnStarsLevelEight = stars [7];
		levels.OnStarsLevelNine = stars [8];
		levels.OnStarsLevelTen = stars [9];
		levels.loadingScene = loading;
		levels.levelSelectionScene = levelSelection;
		levels.mShop = shop;

		// LoadingManager sits on the Loading panel itself, which is built hidden, so its Awake and
		// Start run only in the first frame after the panel is shown.
		LoadingManager loader = loading.AddComponent<LoadingManager> ();
		loader.loadingText = Add<Text> ("LoadingText", loading);
		loader.loadingText.text = "Loading";
		loader.loadingSlider = Add<Slider> ("LoadingSlider", loading);
		loader.LevelName = RaceScene;

		Add<MusicManager> ("Music");
	}

	static void BuildRace () {
		CymeVoStudio data = Add<CymeVoStudio> ("CymeVoStudio");
		GameObject canvas = Make ("Canvas");

		GameManager game = Add<GameManager> ("GameManager");
		game.mCymeVo = data;
		game.MSlider = Add<Slider> ("MSlider", canvas);
		game.DumySlider = Add<Slider> ("DumySlider", canvas);
		game.Continue = Make ("Continue", canvas, false);
		game.mAudioSource = game.gameObject.AddComponent<AudioSource> ();
		game.bgMusic = new AudioClip { name = "bgMusic" };
		game.levelCompleteSound = new AudioClip { name = "levelCompleteSound" };
		game.objectiveMenu = Make ("ObjectiveMenu", canvas);
		game.objText = Add<Text> ("Objective", game.objectiveMenu);
		game.pauseMenu = Make ("PauseMenu", canvas);
		game.levelFailedMenu = Make ("LevelFailedMenu", canvas);
		game.levelCompleteMenu = Make ("LevelCompleteMenu", canvas);
		game.onStars = Many ("Star", 3, game.levelCompleteMenu, true);
		game.cashEarn = Add<Text> ("CashEarned", game.levelCompleteMenu);
		game.timesUp = Make ("TimesUp", canvas);
		// The count comes from the length of GameManager's checkpoints array; every slot gets its
		// own hidden root object named Checkpoint.
		for (int i = 0; i < game.checkpoints.Length; i++)
			game.checkpoints[i] = Make ("Checkpoint", null, false);
		game.SettingManu = Make ("Settings", canvas, false);
		game.MusicOnBtn = Make ("MusicOnBtn", game.SettingManu);
		game.MusicOffBtn = Make ("MusicOffBtn", game.SettingManu, false);
		game.SoundOnBtn = Make ("SettingSoundOnBtn", game.SettingManu);
		game.SoundOffBtn = Make ("SettingSoundOffBtn", game.SettingManu, false);
		game.Low = Add<Image> ("Low", game.SettingManu).gameObject;
		game.Medium = Add<Image> ("Medium", game.SettingManu).gameObject;
		game.High = Add<Image> ("High", game.SettingManu).gameObject;
		game.backgroundMusic = Make ("BackgroundMusic");

		TimeManager timer = Add<TimeManager> ("TimeManager");
		timer.mCymeVo = data;
		timer.mGameManager = game;
		timer.timeText = Add<Text> ("Time", canvas);
		game.mTimeManager = timer;

		PlayerPositionManager positions = Add<PlayerPositionManager> ("PlayerPositionManager");
		positions.mGameManager = game;
		// Ten hidden level items and ten shown spawn points; spawn i sits at x = 100 × i, so level
		// index 3 puts the player at x 300.
		positions.levelItems = Many ("LevelItem", 10, null, false);
		positions.playerPositions = Many ("Spawn", 10, null, true);
		for (int i = 0; i < 10; i++)
			positions.playerPositions [i].transform.position = new Vector3 (100 * i, 0, 50);
		positions.playerHolder = Make ("PlayerHolder");
		positions.blockOut = Make ("BlockOut", canvas, false);
		game.mPlayerPosManager = positions;

		// Player hangs under PlayerHolder, and the four truck bodies below are hidden children of
		// it; CarCam is made as an inactive root object.
		GameObject player = Make ("Player", positions.playerHolder);
		TruckSwitchManager trucks = Add<TruckSwitchManager> ("TruckSwitchManager");
		trucks.p1 = Make ("p1", player, false);
		trucks.p3 = Make ("p3", player, false);
		trucks.p4 = Make ("p4", player, false);
		trucks.p5 = Make ("p5", player, false);
		trucks.CarCam = Add<BikeCamera> ("CarCam", null, false).gameObject;

		// The wheel sits 0.5 above the player in local space, and the Body's suspension is handed
		// that wheel.
		GameObject wheel = Make ("Wheel", player);
		wheel.transform.localPosition = new Vector3 (0, 0.5f, 0);
		Add<CymeVoeSuspension> ("Body", player).wheel = wheel;
	}
}
