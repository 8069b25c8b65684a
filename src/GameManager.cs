/*
 * Runs one race level's flow. On Awake it hides every menu and sets the objective text for
 * PlayerPositionManager.currentLevel; on Start it loads saved cash and opens the objective panel
 * with the timer paused. The pause, fail, continue and complete handlers set Time.timeScale and
 * the static TimeManager.isTimerPaused together, so a menu slows or freezes the race and the
 * countdown at once. Completing a level credits cash, lights the earned stars and writes the best
 * star count and the next level's unlock flag to PlayerPrefs, which LevelLockManager reads back.
 * Scene changes reload AllScenes, and the static Scene value tells SocailManager which menu to
 * open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// SocailManager.Start reads this after AllScenes loads: 0 opens the start menu and any other
	/// value opens the loading screen. backToMain sets 0, restartGame sets 1 and nextLevel sets 2.
	/// </summary>
	public static int Scene=0;
	public Slider MSlider;
	public GameObject Continue;
	public Slider DumySlider;
	public CymeVoStudio mCymeVo;
	public AudioSource mAudioSource;
	public AudioClip bgMusic;
	public AudioClip levelCompleteSound;
	/// <summary>
	/// Holds the stars from TimeManager.givingStars for the finished run, 1 to 3.
	/// savingStarsToPrefs reads this field, so it must be set before that call.
	/// </summary>
	int starsRecieved;
	public GameObject[] onStars;
	public TimeManager mTimeManager;
	public static int isBannerCalled=0;
    /// <summary>
    /// levelComplete sets this to true; from then on oppnentWon no longer slows time.
    /// </summary>
    bool isPlayerReached;
    public PlayerPositionManager mPlayerPosManager;
    public Text cashEarn;

    /// <summary>
    /// Cash total shared across scenes. Start loads it from the playerCash key, and every credit
    /// writes it straight back so the stored and in-memory values stay equal.
    /// </summary>
    public static int PLAYER_CASH;
    /// <summary>
    /// ShowCheckpoints indexes entries 0 to 35 directly, so all 36 slots must be assigned in the
    /// inspector.
    /// </summary>
    public GameObject[] checkpoints = new GameObject[36];

	public GameObject pauseMenu;
	public GameObject levelFailedMenu;
	public GameObject levelCompleteMenu;
	public GameObject timesUp;
	public GameObject objectiveMenu;
	public Text objText;
	public GameObject SettingManu;

	public GameObject MusicOffBtn;
	public GameObject MusicOnBtn;
	public GameObject SoundOnBtn;
	public GameObject SoundOffBtn;

	public GameObject backgroundMusic;

	public GameObject Low, Medium, High;

	private void Awake(){
		
		// Resets the time scale because the previous scene may have left it at 0, 0.1 or 0.3 after
		// a failure, pause or opponent win.
		Time.timeScale = 1;
		pauseMenu.SetActive (false);
		levelFailedMenu.SetActive (false);
		levelCompleteMenu.SetActive (false);
		objectiveMenu.SetActive (false);
		timesUp.SetActive (false);
        isPlayerReached = false;
        // Runs in Awake so the text is in place before Start opens the objective panel. It relies
        // on currentLevel having been set by level select, vehicle select or nextLevel.
        objectiveSetter(PlayerPositionManager.currentLevel);

    }
	
	void Start () {
		// GetInt returns 0 for a missing key, so a fresh install starts with no cash.
		PLAYER_CASH = PlayerPrefs.GetInt ("playerCash");
		// All star icons start off; levelComplete turns on only as many as were earned.
		hideOnStars ();

		// The countdown stays paused until readForGame or hideObjective clears the flag.
		showObjectives ();

		mAudioSource.clip = bgMusic;
		mAudioSource.Play ();
	}

	//Setting metho
	public void Setting(){
		SettingManu.SetActive (true);

	}
	public void SettingBackBtn(){
		SettingManu.SetActive (false);
	}

	public void SettingMusicOn(){
		backgroundMusic.SetActive (true);
		MusicOnBtn.SetActive (true);
		MusicOffBtn.SetActive (false);
	}
	public void SettingMusicOff(){
		backgroundMusic.SetActive (false);
		MusicOnBtn.SetActive (false);
		MusicOffBtn.SetActive (true);
	}

	public void SettingSoundOn(){
		SoundOnBtn.SetActive (true);
		SoundOffBtn.SetActive (false);
	}
	public void SettingSoundOff(){
		SoundOnBtn.SetActive (false);
		SoundOffBtn.SetActive (true);
	}

	public void LowQuality(){
		Low.SetActive (true);
		High.SetActive (false);
		QualitySettings.currentLevel = QualityLevel.Fastest;
		Debug.Log ("LOw Quality");
	}
	public void MediumQuality(){
		Low.GetComponent<Image> ().color = Color.white;
		High.GetComponent<Image>().color = Color.white;

		Medium.GetComponent<Image>().color = Color.yellow;
			
		QualitySettings.currentLevel = QualityLevel.Fast;
		Debug.Log ("Medium Quality");
	}

	public void HighQuality(){
		Low.SetActive (false);
		High.SetActive (true);
		// QualityLevel runs Fastest, Fast, Simple, so the low, medium and high buttons step
		// through the three lowest presets.
		QualitySettings.currentLevel = QualityLevel.Simple;
		Debug.Log ("High Quality");
	}

	public void showObjectives(){
		objectiveMenu.SetActive (true);

		// TimeManager.Update reads this static flag; while it is true the countdown stops, but its
		// text keeps refreshing.
		TimeManager.isTimerPaused = true;
	}
	public void readForGame(){
		Time.timeScale = 1;
		hideObjective ();
	}
	public void hideObjective(){
		objectiveMenu.SetActive (false);
		Time.timeScale = 1;
		TimeManager.isTimerPaused = false;
	}
	public void pauseGame(){
		ConsoliAds.Instance.ShowInterstitial (1);
		pauseMenu.SetActive (true);
		// Slows the world to a tenth of normal speed rather than stopping it; the countdown is
		// stopped separately by the flag below.
		Time.timeScale = 0.1f;
        TimeManager.isTimerPaused = true;
    }
	public void resumeGame(){
		pauseMenu.SetActive (false);
		Time.timeScale = 1f;
        TimeManager.isTimerPaused = false;

    }
	public void restartGame(){
		// Scene 1 makes SocailManager open the loading screen, so the race reloads with the same
		// currentLevel.
		GameManager.Scene = 1;
		Application.LoadLevel ("AllScenes");
	}

	public void levelFailed(){
		ConsoliAds.Instance.ShowInterstitial(0);
		// The continue button stays hidden until fillSlider shows it after ShowCheckpoints.
		Continue.SetActive (false);
		levelFailedMenu.SetActive (true);
	
		// A time scale of 0 freezes physics and scaled timers; mContinue sets it back to 1.
		Time.timeScale = 0;

	}
	public void oppnentWon(){
        // Slow motion is applied only if the player has not already completed the level.
        if (!isPlayerReached)
        {
            Time.timeScale = 0.3f;
        }
	}

	/// <summary>
	/// Cash is credited before the menu text is read. Stars are stored in starsRecieved before
	/// savingStarsToPrefs, which writes that field rather than taking a parameter.
	/// </summary>
	public void levelComplete(){
        ConsoliAds.Instance.ShowInterstitial(0);
        levelCompleteMenu.SetActive (true);
        cashEarned(PlayerPositionManager.currentLevel);
        isPlayerReached = true;
        // Stops the countdown so the remaining maxTime that the star rating uses is fixed.
        TimeManager.isTimerPaused = true;
        // The rating depends on the time left. For a 120 s level, 70 s left gives 3 stars, 30 s
        // gives 2 and 15 s gives 1.
        starsRecieved=    mTimeManager.givingStars ();
        showOnStars(starsRecieved);
        savingStarsToPrefs(PlayerPositionManager.currentLevel);
        // Index 9 has no unlock case, so completing the last level writes no flag.
        unlockLevels(PlayerPositionManager.currentLevel);
        
		}
	public void playLevelCompleteSounds(){
		mAudioSource.clip = levelCompleteSound;
		mAudioSource.Play ();
	}

    /// <summary>
    /// Turns on the first number icons. number is 1 to 3 from givingStars, so onStars needs at
    /// least three entries.
    /// </summary>
    void showOnStars(int number)
    {
        for(int i =0; i<number;i++)
        {
            onStars[i].SetActive(true);
        }
    }

    void hideOnStars()
    {
        for (int i=0;i<onStars.Length;i++)
        {
            onStars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Maps level index 0–9 to its star key, keeping the best count; other indices write nothing.
    /// The keys must match those read in LevelLockManager.gettingStarValues.
    /// </summary>
    void savingStarsToPrefs(int number)
    {
            // Mathf.Max stops a weaker replay from lowering the saved best. For example, a stored
            // 3 and a new 1 still writes 3.
            switch (number)
            {
                case 0:
                    PlayerPrefs.SetInt("levelOneStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelOneStars")));
                    break;
                case 1:
                    PlayerPrefs.SetInt("levelTwoStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelTwoStars")));
                    break;
                case 2:
                    PlayerPrefs.SetInt("levelThreeStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelThreeStars")));
                    break;
                case 3:
                    PlayerPrefs.SetInt("levelFourStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelFourStars")));
                    break;
                case 4:
                    PlayerPrefs.SetInt("levelFiveStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelFiveStars")));
                    break;
                case 5:
                    PlayerPrefs.SetInt("levelSixStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelSixStars")));
                    break;
                case 6:
                    PlayerPrefs.SetInt("levelSevenStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelSevenStars")));
                    break;
                case 7:
                    PlayerPrefs.SetInt("levelEightStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelEightStars")));
                    break;
                case 8:
                    PlayerPrefs.SetInt("levelNineStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelNineStars")));
                    break;
                case 9:
                    PlayerPrefs.SetInt("levelTenStars", Mathf.Max(starsRecieved, PlayerPrefs.GetInt("levelTenStars")));
                    break;
                default:
                    break;
    
            }
    }

    /// <summary>
    /// Copies levelObjectives[number] into the panel text for indices 0 to 9; any other index
    /// leaves objText unchanged.
    /// </summary>
    void objectiveSetter(int number)
    {
        switch (number)
        {
            case 0:
                objText.text = mCymeVo.levelObjectives[0];
                break;
            case 1:
                objText.text = mCymeVo.levelObjectives[1];
                break;
            case 2:
                objText.text = mCymeVo.levelObjectives[2];
                break;
            case 3:
                objText.text = mCymeVo.levelObjectives[3];
                break;
            case 4:
                objText.text = mCymeVo.levelObjectives[4];
                break;
            case 5:
                objText.text = mCymeVo.levelObjectives[5];
                break;
            case 6:
                objText.text = mCymeVo.levelObjectives[6];
                break;
            case 7:
                objText.text = mCymeVo.levelObjectives[7];
                break;
            case 8:
                objText.text = mCymeVo.levelObjectives[8];
                break;
            case 9:
                objText.text = mCymeVo.levelObjectives[9];
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the unlock flag for the level after number. The third level's key is spelled
    /// levelThere, and LevelLockManager.Awake reads that exact spelling.
    /// </summary>
    void unlockLevels(int number)
    {
        switch (number)
        {
            case 0:
                PlayerPrefs.SetInt("levelTwo", 1);
                break;
            case 1:
                PlayerPrefs.SetInt("levelThere", 1);
                break;
            case 2:
                PlayerPrefs.SetInt("levelFour", 1);
                break;
            case 3:
                PlayerPrefs.SetInt("levelFive", 1);
                break;
            case 4:
                PlayerPrefs.SetInt("levelSix", 1);
                break;
            case 5:
                PlayerPrefs.SetInt("levelSeven", 1);
                break;
            case 6:
                PlayerPrefs.SetInt("levelEight", 1);
                break;
            case 7:
                PlayerPrefs.SetInt("levelNine",1);
                break;
            case 8:
                PlayerPrefs.SetInt("levelTen", 1);
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// Indices 0 to 6 add a fixed reward and show only the reward. Indices 7 to 9 show the new
    /// total instead, because the += inside the concatenation both adds the reward and yields the
    /// updated cash. For example, cash 1000 at index 7 shows Total Cash9000. Each case saves
    /// playerCash immediately.
    /// </summary>
    public void cashEarned(int number)
    {
        switch (number)
        {
            case 0:
                cashEarn.text = "Cash Earned " + 200;
                PLAYER_CASH += 200;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                Debug.Log(PLAYER_CASH);
                break;
            case 1:
                cashEarn.text = "Cash Earned " + 2000;
                PLAYER_CASH += 2000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 2:
                cashEarn.text = "Cash Earned " + 3000;
                PLAYER_CASH += 3000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 3:
                cashEarn.text = "Cash Earned " + 4000;
                PLAYER_CASH += 4000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 4:
                cashEarn.text = "Cash Earned " + 5000;
                PLAYER_CASH += 5000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 5:
                cashEarn.text = "Cash Earned " + 6000;
                PLAYER_CASH += 6000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 6:
                cashEarn.text = "Cash Earned " + 7000;
                PLAYER_CASH += 7000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 7:
                cashEarn.text = "Total Cash" + (PLAYER_CASH += 8000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 8:
                cashEarn.text = "Total Cash" + (PLAYER_CASH += 10000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 9:
                cashEarn.text = "Total Cash" + (PLAYER_CASH += 12000);
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            default:
                break;
        }
    }

	public void nextLevel(){
		// Scene 2 routes SocailManager to the loading screen.
		GameManager.Scene = 2;
        mTimeManager.setPlayerCash();
        levelCompleteMenu.SetActive (false);
		Time.timeScale = 1;
        // Uses currentLevel before the increment, so it writes the same flag that levelComplete
        // already wrote.
        unlockLevels(PlayerPositionManager.currentLevel);
        // Incremented before the reload so the next race reads the following level's objective,
        // time limit and start point.
        PlayerPositionManager.currentLevel++;

        Application.LoadLevel ("AllScenes");
	}
	public void backToMain(){
		// Scene 0 makes the start menu open after AllScenes loads.
		GameManager.Scene = 0;
		GameManager.isBannerCalled = 0;
		Application.LoadLevel ("AllScenes");
	}
    public void ShowCheckpoints()
    {
        // Sets the main slider to 500, then turns on all 36 checkpoint objects.
        MSlider.value = 500;
        print(MSlider.value);
        checkpoints[0].SetActive(true);
        checkpoints[1].SetActive(true);
        checkpoints[2].SetActive(true);
        checkpoints[3].SetActive(true);
        checkpoints[4].SetActive(true);
        checkpoints[5].SetActive(true);
        checkpoints[6].SetActive(true);
        checkpoints[7].SetActive(true);
        checkpoints[8].SetActive(true);
        checkpoints[9].SetActive(true);
        checkpoints[10].SetActive(true);
        checkpoints[11].SetActive(true);
        checkpoints[12].SetActive(true);
        checkpoints[13].SetActive(true);
        checkpoints[14].SetActive(true);
        checkpoints[15].SetActive(true);
        checkpoints[16].SetActive(true);
        checkpoints[17].SetActive(true);
        checkpoints[18].SetActive(true);
        checkpoints[19].SetActive(true);
        checkpoints[20].SetActive(true);
        checkpoints[21].SetActive(true);
        checkpoints[22].SetActive(true);
        checkpoints[23].SetActive(true);
        checkpoints[24].SetActive(true);
        checkpoints[25].SetActive(true);
        checkpoints[26].SetActive(true);
        checkpoints[27].SetActive(true);
        checkpoints[28].SetActive(true);
        checkpoints[29].SetActive(true);
        checkpoints[30].SetActive(true);
        checkpoints[31].SetActive(true);
        checkpoints[32].SetActive(true);
        checkpoints[33].SetActive(true);
        checkpoints[34].SetActive(true);
        checkpoints[35].SetActive(true);

        // Invoke counts scaled time, so at a time scale of 0.1 this one-second delay takes ten
        // real seconds.
        Invoke("fillSlider", 1f);
    }
    /// <summary>
    /// Restores full speed and closes the fail menu. One second later, DumySliderControl empties
    /// the dummy slider and hides the continue button again.
    /// </summary>
    public void mContinue() {
        ConsoliAds.Instance.ShowInterstitial(0);
        Time.timeScale = 1;
        levelFailedMenu.SetActive(false);    
        Invoke("DumySliderControl",1f);
    }

    void DumySliderControl()
    {
        DumySlider.value = 0;
        Continue.SetActive(false);
    }

    void fillSlider()
    {
        Continue.SetActive(true);
        DumySlider.value = 450;
    }
}
