/*
 * Counts down the current level's time limit from levelTimes while the static isTimerPaused flag
 * is off. It fails the level through GameManager when the time reaches zero, and turns the time
 * left into a 1 to 3 star rating.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour {

	public CymeVoStudio mCymeVo;
    /// <summary>
    /// Static remaining seconds; Awake resets it to the current level's limit.
    /// </summary>
    public static float maxTime = 120f;
    public GameManager mGameManager;
    public Text timeText;

    public static bool isTimerPaused=true;
    // Use this for initialization
    void Awake () {
        maxTime = mCymeVo.levelTimes[PlayerPositionManager.currentLevel];
    }

    void Start () {
		
	}
    public void updatePlayerCash(int cashEarnd)
    {
        GameManager.PLAYER_CASH = GameManager.PLAYER_CASH + cashEarnd;
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
    }

    public void setPlayerCash()
    {
    }
	// Update is called once per frame
	void Update () {
		timeText.text = timeFormater (maxTime);
		if (!isTimerPaused) {
			maxTime -= Time.deltaTime;
			// Clamps at zero and pauses the timer so the failure fires only once.
			if (maxTime <= 0) {
				maxTime = 0;
				isTimerPaused = true;
				mGameManager.timesUp.SetActive (true);
				mGameManager.levelFailed ();
			}
		}
	}

    public int givingStars()
    {
        int count=0;
        float levelTime = mCymeVo.levelTimes[PlayerPositionManager.currentLevel];

        // More than half the limit left gives 3 stars, over 20 seconds left gives 2, and anything
        // else gives 1. If half the limit is 20 seconds or less, 2 stars can never be given.
        if(maxTime > (levelTime / 2))
        {
            count = 3;
        }
        else if (maxTime <= (levelTime / 2) && maxTime > 20) {
			count = 2;
		}
        else
        {
            count = 1;
        }
        return count;
    }

    string timeFormater(float time)
    {
        // TimeSpan splits the seconds and drops the fraction; for example, 75.6 gives 00:01:15.
        System.TimeSpan t = System.TimeSpan.FromSeconds(time);
        return string.Format("{0:D2}:{1:D2}:{2:D2}",t.Hours, t.Minutes, t.Seconds);
    }
}
