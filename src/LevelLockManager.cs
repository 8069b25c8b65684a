/*
 * Builds the level select screen from PlayerPrefs. Awake reads nine unlock flags for levels two to
 * ten and ten best star counts. Start then copies the flags into levelLocks in level order, locks
 * or opens each button and lights the star icons. Each key and its spelling must match what
 * GameManager.unlockLevels and savingStarsToPrefs write. Choosing a level stores its index in the
 * static PlayerPositionManager.currentLevel, which the race scene reads on load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelLockManager : MonoBehaviour {

	public GameObject[] OnStarsLevelOne; 
	public GameObject[] OnStarsLevelTwo; 
	public GameObject[] OnStarsLevelThree; 
	public GameObject[] OnStarsLevelFour; 
	public GameObject[] OnStarsLevelFive; 
	public GameObject[] OnStarsLevelSix; 
	public GameObject[] OnStarsLevelSeven; 
	public GameObject[] OnStarsLevelEight; 
	public GameObject[] OnStarsLevelNine; 
	public GameObject[] OnStarsLevelTen; 

	int levelOneStars;
	int levelTwoStars;
	int levelThreeStars;
	int levelFourStars;
	int levelFiveStars;
	int levelSixStars;
	int levelSevenStars;
	int levelEightStars;
	int levelNineStars;
	int levelTenStars;

	int levelTwo;
	int levelThree;
	int levelFour;
	int levelFive;
	int levelSix;
	int levelSeven;
	int levelEight;
	int levelNine;
	int levelTen;

	/// <summary>
	/// buttons[i] belongs to level i + 2, matching levelLocks[i]; level one has no entry here, so
	/// it is never locked by this code.
	/// </summary>
	public GameObject[] buttons;
	/// <summary>
	/// Nine slots, one per lockable level; index 0 is level two.
	/// </summary>
	int[] levelLocks = new int[9];

	public GameObject loadingScene;
	public GameObject levelSelectionScene;
	public GameObject mShop;
	
	void Awake () {
		levelTwo = PlayerPrefs.GetInt ("levelTwo");
		// Reads the key spelled levelThere, the spelling GameManager.unlockLevels writes.
		levelThree = PlayerPrefs.GetInt ("levelThere");
		levelFour = PlayerPrefs.GetInt ("levelFour");
		levelFive = PlayerPrefs.GetInt ("levelFive");
		levelSix = PlayerPrefs.GetInt ("levelSix");
		levelSeven = PlayerPrefs.GetInt ("levelSeven");
		levelEight = PlayerPrefs.GetInt ("levelEight");
		levelNine = PlayerPrefs.GetInt ("levelNine");
		levelTen = PlayerPrefs.GetInt ("levelTen");
		gettingStarValues ();
	}

	void Start(){
		levelLocks [0] = levelTwo;
		levelLocks [1] = levelThree;
		levelLocks [2] = levelFour;
		levelLocks [3] = levelFive;
		levelLocks [4] = levelSix;
		levelLocks [5] = levelSeven;
		levelLocks [6] = levelEight;
		levelLocks [7] = levelNine;
		levelLocks [8] = levelTen;
		lockUnlock ();
		allLevelStars ();
	}

	/// <summary>
	/// A flag of 0, the default for an unset key, disables the button. Any other value destroys the
	/// button's child at index 1, so every unlocked button must have that child.
	/// </summary>
	void lockUnlock(){
	
		for (int i=0; i <levelLocks.Length;i++){
			int num = levelLocks [i];
			if (num == 0) {
			
			Debug.Log ("value of num is now  " + num);
				buttons [i].transform.GetComponent<Button> ().interactable = false;
			} else {
				
				Destroy (buttons [i].transform.GetChild (1).gameObject);
			}
		}

	}

	/// <summary>
	/// levelNumber is the level's index, 0–9, as currentLevel counts.
	/// </summary>
	public void startLevel(int levelNumber){
        // Set before the loading screen appears so the race scene's Awake methods read the chosen
        // index.
        PlayerPositionManager.currentLevel = levelNumber;
		loadingScene.SetActive (true); 
		levelSelectionScene.SetActive (false); 

	}

	public void backToMain(){
		Application.LoadLevel("AllScenes");
	}

    void gettingStarValues()
    {
        levelOneStars = PlayerPrefs.GetInt("levelOneStars");
        levelTwoStars = PlayerPrefs.GetInt("levelTwoStars");
        levelThreeStars = PlayerPrefs.GetInt("levelThreeStars");
        levelFourStars = PlayerPrefs.GetInt("levelFourStars");
        levelFiveStars = PlayerPrefs.GetInt("levelFiveStars");
        levelSixStars = PlayerPrefs.GetInt("levelSixStars");
        levelSevenStars = PlayerPrefs.GetInt("levelSevenStars");
        levelEightStars= PlayerPrefs.GetInt("levelEightStars");
        levelNineStars = PlayerPrefs.GetInt("levelNineStars");
        levelTenStars = PlayerPrefs.GetInt("levelTenStars");

    }


    void allLevelStars()
    {
        starRecieved(OnStarsLevelOne, levelOneStars);
        starRecieved(OnStarsLevelTwo, levelTwoStars);
        starRecieved(OnStarsLevelThree, levelThreeStars);
        starRecieved(OnStarsLevelFour, levelFourStars);
        starRecieved(OnStarsLevelFive, levelFiveStars);
        starRecieved(OnStarsLevelSix, levelSixStars);
        starRecieved(OnStarsLevelSeven, levelSevenStars);
        starRecieved(OnStarsLevelEight, levelEightStars);
        starRecieved(OnStarsLevelNine, levelNineStars);
        starRecieved(OnStarsLevelTen, levelTenStars);

    }

    /// <summary>
    /// Lights the first number icons. A saved count of 0 lights none, and the array must hold at
    /// least as many icons as the count, which is at most 3 from givingStars.
    /// </summary>
    public void starRecieved(GameObject[] OnStarsArray,int number)
    {
        for (int i = 0; i < number;i++)
        {
            OnStarsArray[i].SetActive(true);
        }
    }

	public void backToShop(){
		mShop.SetActive (true);
		levelSelectionScene.SetActive (false);
	}
}
