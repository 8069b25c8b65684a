/*
 * Plays each job of the game through the example host's scenes with xUnit, asserting on what a
 * player would see: the loaded scene, which named objects are active in the hierarchy, texts,
 * PlayerPrefs and the time scale. Launch restores Engine, PlayerPrefs and the game's statics and
 * boots Splash; Menu then passes the splash, and Race skips the menus by setting the level and
 * truck before queuing the race scene. Taps go through Game.Do, so they reach scripts by
 * SendMessage just as console lines do, and time passes only through Engine.Frame and Engine.Run.
 * Since all that state is static and shared, the assembly attribute turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the example's scenes as the engine and the player would.</summary>
public class JobTests {

	/// <summary>A fresh launch: the game's statics as at start, "Splash" loaded.</summary>
	static void Launch () {
		// Engine.Reset destroys every object and clears queued calls first, so nothing from an
		// earlier test runs while the statics are reset; Boot comes last and loads Splash in its
		// one frame.
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		GameManager.Scene = 0;
		PlayerPositionManager.currentLevel = 0;
		TruckSwitchManager.SELECTED_TRUCK = 0;
		TimeManager.isTimerPaused = true;
		AudioListener.volume = 1;
		Game.Boot ();
	}

	static void Menu () {
		Launch ();
		// 2.1 s leaves a margin past the splash's switch at two seconds, which the first test pins
		// with 1.9 and 0.2.
		Engine.Run (2.1f);
	}

	static void Race (int level = 0, int truck = 0) {
		Launch ();
		PlayerPositionManager.currentLevel = level;
		TruckSwitchManager.SELECTED_TRUCK = truck;
		// The single frame applies the queued load, builds the race and runs its Awake and Start,
		// so the level and truck set just before are in place for the race's set-up.
		Application.LoadLevel (Game.RaceScene);
		Engine.Frame ();
	}

	static GameObject Find (string name) { return GameObject.Find (name); }

	/// <summary>
	/// Find also returns hidden objects, so showing needs activeInHierarchy; a destroyed or missing
	/// object counts as not showing.
	/// </summary>
	static bool Showing (string name) { return Find (name) && Find (name).activeInHierarchy; }

	static string Text (string name) { return Find (name).GetComponent<Text> ().text; }

	[Fact]
	public void SplashLoadsAllScenesAfterTwoSeconds () {
		Launch ();
		// 38 frames of 0.05 s reach 1.9 s, still on Splash; four more cross two seconds and
		// AllScenes is loaded.
		Engine.Run (1.9f);
		Assert.Equal ("Splash", Engine.sceneName);
		Engine.Run (0.2f);
		Assert.Equal ("AllScenes", Engine.sceneName);
		Assert.True (Showing ("StartMenu"));
		Assert.False (Showing ("Shop") || Showing ("LevelSelection") || Showing ("Loading"));
	}

	[Fact]
	public void MainMenuCreatesCashKeepsItAndSwitchesSound () {
		Menu ();
		Assert.True (PlayerPrefs.HasKey ("playerCash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("playerCash"));
		Game.Do ("SocailManager.SoundOff");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundControll"));
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Showing ("SoundOnBtn") && !Showing ("SoundOffBtn"));
		Game.Do ("SocailManager.SoundOn");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundControll"));
		Assert.Equal (1, AudioListener.volume);
		Assert.True (Showing ("SoundOffBtn") && !Showing ("SoundOnBtn"));
		Game.Do ("SocailManager.getUserName");
		Assert.True (PlayerPrefs.HasKey ("playerName"));
		Game.Do ("SocailManager.gotoShop");
		Assert.True (Showing ("Shop") && !Showing ("StartMenu"));
		Game.Do ("SocailManager.quitGame");
		Assert.True (Engine.quit);

		// A second launch in the same test: cash already saved is kept, not reset to 0.
		Launch ();
		PlayerPrefs.SetInt ("playerCash", 700);
		Engine.Run (2.1f);
		Assert.Equal (700, PlayerPrefs.GetInt ("playerCash"));
	}

	[Fact]
	public void ShopWrapsBothWaysAndKeepsTheChosenTruck () {
		Menu ();
		Game.Do ("SocailManager.gotoShop");
		// From truck 0, moving left wraps to the last of the four, and moving right wraps back to
		// 0.
		Game.Do ("SelectionManager.moveLeft");
		Assert.True (Showing ("Truck3") && Showing ("Description3") && !Showing ("Truck0"));
		Game.Do ("SelectionManager.moveRight");
		Assert.True (Showing ("Truck0") && Showing ("Description0") && !Showing ("Truck3"));
		// The level is set to 5 first to show that choosing a truck resets it to index 0.
		PlayerPositionManager.currentLevel = 5;
		Game.Do ("SelectionManager.vehiclesSelection 2");
		Assert.Equal (2, TruckSwitchManager.SELECTED_TRUCK);
		Assert.Equal (0, PlayerPositionManager.currentLevel);
		Assert.True (Showing ("Loading") && !Showing ("Shop"));
	}

	[Fact]
	public void ShopBackToMainShowsTheStartMenu () {
		Menu ();
		Game.Do ("SocailManager.gotoShop");
		Game.Do ("SelectionManager.backToMain");
		Assert.True (Showing ("StartMenu") && !Showing ("Shop"));
	}

	[Fact]
	public void LevelSelectLocksLevelsShowsStarsAndGoesBack () {
		Launch ();
		PlayerPrefs.SetInt ("levelTwo", 1);
		PlayerPrefs.SetInt ("levelOneStars", 2);
		Engine.Run (2.1f);
		// The panel is shown by hand; Lock2 is gone because level two is saved as unlocked, and
		// two saved stars for level one show Level1Star0 and Level1Star1 only.
		Find ("LevelSelection").SetActive (true);
		Assert.True (Find ("Level2").GetComponent<Button> ().interactable);
		Assert.Null (Find ("Lock2"));
		Assert.False (Find ("Level3").GetComponent<Button> ().interactable);
		Assert.NotNull (Find ("Lock3"));
		Assert.True (Showing ("Level1Star0") && Showing ("Level1Star1") && !Showing ("Level1Star2"));
		Assert.False (Showing ("Level2Star0"));
		Game.Do ("LevelLockManager.backToShop");
		Assert.True (Showing ("Shop") && !Showing ("LevelSelection"));
		Find ("LevelSelection").SetActive (true);
		Game.Do ("LevelLockManager.backToMain");
		// backToMain only queues the load of AllScenes; this frame applies it.
		Engine.Frame ();
		Assert.Equal ("AllScenes", Engine.sceneName);
		Assert.True (Showing ("StartMenu") && !Showing ("LevelSelection") && !Showing ("Shop"));
	}

	[Fact]
	public void LoadingSaysAlmostReadyAndBringsTheRaceInAfterActivation () {
		Menu ();
		Game.Do ("SelectionManager.vehiclesSelection 0");
		// The load's progress rises 0.05 a frame and stops at 0.9 after 18 frames, so after a
		// second the slider reads 0.9 and the race is not yet in; the scene change comes within
		// the next half second.
		Engine.Run (1f);
		Assert.Equal ("AllScenes", Engine.sceneName);
		Assert.Equal (0.9f, Find ("LoadingSlider").GetComponent<Slider> ().value, 3);
		Assert.Equal ("Almost Ready", Text ("LoadingText"));
		Engine.Run (0.5f);
		Assert.Equal (Game.RaceScene, Engine.sceneName);
	}

	[Fact]
	public void OneMusicObjectSurvivesMenuLoadsAndGoesInTheRace () {
		Menu ();
		// Reloading AllScenes builds a second Music object; the checks show the first survives
		// and, as Find returns the newest of a name, that no other object named Music is left.
		Engine.Frame ();
		MusicManager music = MusicManager.instance;
		Application.LoadLevel ("AllScenes");
		Engine.Run (0.1f);
		Assert.True (music);
		Assert.Same (music, MusicManager.instance);
		Assert.Same (music, Find ("Music").GetComponent<MusicManager> ());
		Application.LoadLevel (Game.RaceScene);
		Engine.Run (0.1f);
		Assert.False (music);
		Assert.Null (Find ("Music"));
	}

	[Fact]
	public void RaceSetUpKeepsTheLevelAndTruck () {
		Race (3, 2);
		Assert.True (Showing ("BlockOut"));
		// After 0.3 s the set-up has run: only level item 3 remains, the player stands on spawn 3
		// at x 300, truck 2 shows as p4 with the camera on it, and the limit is levelTimes [3],
		// 150 s.
		Engine.Run (0.3f);
		Assert.True (Showing ("LevelItem3"));
		Assert.Null (Find ("LevelItem0"));
		Assert.Equal (300, Find ("Player").transform.position.x);
		Assert.False (Showing ("BlockOut"));
		Assert.True (Showing ("p4"));
		Assert.Null (Find ("p1"));
		Assert.Same (Find ("p4").transform, Find ("CarCam").GetComponent<BikeCamera> ().target);
		Assert.Equal ("Level 4: reach the finish before the time runs out.", Text ("Objective"));
		Assert.Equal (150f, TimeManager.maxTime);
	}

	[Fact]
	public void RaceMenusPauseAndSettings () {
		Race ();
		Assert.True (Showing ("ObjectiveMenu"));
		Game.Do ("GameManager.readForGame");
		Assert.False (Showing ("ObjectiveMenu"));
		Game.Do ("GameManager.pauseGame");
		Assert.True (Showing ("PauseMenu"));
		Assert.Equal (0.1f, Time.timeScale);
		Game.Do ("GameManager.resumeGame");
		Assert.False (Showing ("PauseMenu"));
		Assert.Equal (1f, Time.timeScale);
		Game.Do ("GameManager.Setting");
		Game.Do ("GameManager.SettingMusicOff");
		Assert.True (!Showing ("BackgroundMusic") && Showing ("MusicOffBtn"));
		Game.Do ("GameManager.SettingMusicOn");
		Assert.True (Showing ("BackgroundMusic") && !Showing ("MusicOffBtn"));
		Game.Do ("GameManager.SettingSoundOff");
		Assert.True (Showing ("SettingSoundOffBtn") && !Showing ("SettingSoundOnBtn"));
		Game.Do ("GameManager.LowQuality");
		Assert.Equal (QualityLevel.Fastest, QualitySettings.currentLevel);
		Game.Do ("GameManager.MediumQuality");
		Assert.Equal (QualityLevel.Fast, QualitySettings.currentLevel);
		Assert.Equal (Color.yellow, Find ("Medium").GetComponent<Image> ().color);
		Game.Do ("GameManager.HighQuality");
		Assert.True (Showing ("High") && !Showing ("Low"));
		Game.Do ("GameManager.SettingBackBtn");
		Assert.False (Showing ("Settings"));
	}

	[Fact]
	public void LevelCompleteSavesCashStarsAndUnlocksTheNextLevel () {
		Launch ();
		PlayerPrefs.SetInt ("playerCash", 500);
		PlayerPositionManager.currentLevel = 2;
		Application.LoadLevel (Game.RaceScene);
		Engine.Frame ();
		Game.Do ("GameManager.readForGame");
		Game.Do ("GameManager.levelComplete");
		// Level index 2 with 500 saved: 3000 is earned, giving 3500; its stars go to
		// levelThreeStars and levelFour is unlocked.
		Assert.Equal (3500, PlayerPrefs.GetInt ("playerCash"));
		Assert.Equal ("Cash Earned 3000", Text ("CashEarned"));
		Assert.Equal (3, PlayerPrefs.GetInt ("levelThreeStars"));
		Assert.True (Showing ("Star0") && Showing ("Star1") && Showing ("Star2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("levelFour"));
		Game.Do ("GameManager.playLevelCompleteSounds");
		Assert.Equal ("levelCompleteSound", Find ("GameManager").GetComponent<AudioSource> ().clip.name);
		Game.Do ("GameManager.nextLevel");
		Assert.Equal (3, PlayerPositionManager.currentLevel);
	}

	[Fact]
	public void LevelFailedFreezesAndContinueResumes () {
		Race ();
		Game.Do ("GameManager.readForGame");
		Game.Do ("GameManager.oppnentWon");
		// The opponent's win slows time to 0.3, and the Continue button shows within the following
		// 3.5 s.
		Assert.Equal (0.3f, Time.timeScale);
		Game.Do ("GameManager.ShowCheckpoints");
		Assert.All (Find ("GameManager").GetComponent<GameManager> ().checkpoints, c => Assert.True (c.activeSelf));
		Engine.Run (3.5f);
		Assert.True (Showing ("Continue"));
		Game.Do ("GameManager.levelFailed");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Showing ("LevelFailedMenu") && !Showing ("Continue"));
		Game.Do ("GameManager.mContinue");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Showing ("LevelFailedMenu"));
		// Once the level is complete, a late opponent win leaves the time scale at 1.
		Game.Do ("GameManager.levelComplete");
		Game.Do ("GameManager.oppnentWon");
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void BackToMainLandsOnTheStartMenu () {
		Race ();
		Game.Do ("GameManager.backToMain");
		Engine.Frame ();
		Assert.Equal ("AllScenes", Engine.sceneName);
		Assert.True (Showing ("StartMenu") && !Showing ("Loading"));
	}

	[Fact]
	public void SuspensionKeepsTheBodyAboveTheWheel () {
		Race ();
		// With the wheel raised to 1, one frame puts the body at 1.32, 0.32 above it in the same
		// local space.
		Find ("Wheel").transform.localPosition = new Vector3 (0, 1f, 0);
		Engine.Frame ();
		Assert.Equal (1.32f, Find ("Body").transform.localPosition.y, 4);
	}

	[Fact]
	public void CashCreditAddsAndSaves () {
		Launch ();
		PlayerPrefs.SetInt ("playerCash", 40);
		Application.LoadLevel (Game.RaceScene);
		Engine.Frame ();
		// Game.Do parses 60 as an int, so the credit arrives as a number: 40 + 60 = 100, held and
		// saved.
		Game.Do ("TimeManager.updatePlayerCash 60");
		Assert.Equal (100, GameManager.PLAYER_CASH);
		Assert.Equal (100, PlayerPrefs.GetInt ("playerCash"));
	}

	[Fact]
	public void TimerHoldsWhilePausedCountsDownAndFailsAtZero () {
		Race ();
		// Before readForGame the timer is held, as Launch sets isTimerPaused, so a second changes
		// nothing and the clock shows level one's full 120 s.
		Engine.Run (1f);
		Assert.Equal (120f, TimeManager.maxTime);
		Assert.Equal ("00:02:00", Text ("Time"));
		Game.Do ("GameManager.readForGame");
		Engine.Run (2f);
		// Forty frames of 0.05 s at time scale 1 take 2 s off.
		Assert.Equal (118f, TimeManager.maxTime, 2);
		Assert.StartsWith ("00:01:5", Text ("Time"));
		Game.Do ("GameManager.pauseGame");
		float timeLeft = TimeManager.maxTime;
		Engine.Run (1f);
		Assert.Equal (timeLeft, TimeManager.maxTime);
		Game.Do ("GameManager.resumeGame");
		// With 1 s left, 1.1 s runs the clock out; it stops at 0, not below, and the level fails
		// with time frozen.
		TimeManager.maxTime = 1f;
		Engine.Run (1.1f);
		Assert.Equal (0f, TimeManager.maxTime);
		Assert.True (Showing ("TimesUp") && Showing ("LevelFailedMenu"));
		Assert.Equal (0f, Time.timeScale);
	}

	/// <summary>
	/// More than 60 s left gives three stars, exactly 60 gives two and 20 gives one; afterwards the
	/// clock no longer runs.
	/// </summary>
	[Theory]
	[InlineData (61f, 3)]
	[InlineData (60f, 2)]
	[InlineData (20f, 1)]
	public void StarsFollowTheTimeLeftAndTheClockStops (float timeLeft, int stars) {
		Race ();
		Game.Do ("GameManager.readForGame");
		TimeManager.maxTime = timeLeft;
		Game.Do ("GameManager.levelComplete");
		Assert.Equal (stars, PlayerPrefs.GetInt ("levelOneStars"));
		Assert.Equal (stars, new [] { "Star0", "Star1", "Star2" }.Count (Showing));
		Engine.Run (1f);
		Assert.Equal (timeLeft, TimeManager.maxTime);
	}

	[Fact]
	public void RestartAndNextLevelComeBackToTheRace () {
		Race (3);
		// Restart goes through the Loading panel of AllScenes and back to the race on the same
		// level, index 3, whose objective is level 4's.
		Game.Do ("GameManager.restartGame");
		Engine.Frame ();
		Assert.True (Showing ("Loading") && !Showing ("StartMenu"));
		Engine.Run (2f);
		Assert.Equal (Game.RaceScene, Engine.sceneName);
		Assert.Equal ("Level 4: reach the finish before the time runs out.", Text ("Objective"));

		Race (0);
		// nextLevel from index 0 ends on index 1: level 2's objective and its 130 s limit.
		Game.Do ("GameManager.nextLevel");
		Engine.Run (2.1f);
		Assert.Equal (Game.RaceScene, Engine.sceneName);
		Assert.Equal ("Level 2: reach the finish before the time runs out.", Text ("Objective"));
		Assert.Equal (130f, TimeManager.maxTime);
	}

	[Fact]
	public void LevelSelectStartsTheChosenLevel () {
		Menu ();
		Find ("LevelSelection").SetActive (true);
		// The level number is a zero-based index: 4 brings up LevelItem4 and level 5's objective.
		Game.Do ("LevelLockManager.startLevel 4");
		Assert.True (Showing ("Loading") && !Showing ("LevelSelection"));
		Engine.Run (2f);
		Assert.Equal (Game.RaceScene, Engine.sceneName);
		Assert.True (Showing ("LevelItem4"));
		Assert.Equal ("Level 5: reach the finish before the time runs out.", Text ("Objective"));
	}
}
