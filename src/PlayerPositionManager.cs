/*
 * Prepares the race for the static currentLevel. Start keeps only that level's item group; 0.2
 * seconds later it moves the player holder's first child to that level's spawn marker and lifts
 * the blockOut cover. In testing mode, Awake overrides currentLevel with num.
 */
using UnityEngine;

public class PlayerPositionManager : MonoBehaviour {


    public GameManager mGameManager;
    public GameObject[] playerPositions;
    public GameObject[] levelItems;
    public GameObject playerHolder;
    public GameObject blockOut;

    /// <summary>
    /// Level index 0 to 9, shared across scenes; it is set from level select, vehicle select or
    /// nextLevel.
    /// </summary>
    public static int currentLevel;


    public bool testing=false;
    public int num;
  
    private void Awake()
    {
       
        blockOut.SetActive(true);
        if (testing == true)
        {
            currentLevel = num;
        }
    }

    // Use this for initialization
    void Start () {

        showHideLevelItems(currentLevel);

        // Delayed so the player is placed after this frame's Start methods have run; blockOut
        // covers the scene until then.
        Invoke("playerPosition",0.2f);

        

    }

    void playerPosition()
    {
        setPlayerPosition(currentLevel);
        blockOut.SetActive(false);
    }

    void showHideLevelItems(int num)
    {
        for (int i = 0; i < levelItems.Length; i++)
        {
            if (i == num)
            {
                levelItems[i].SetActive(true);
            }
            else
            {
                // Other levels' items are destroyed, not hidden, so only a scene reload brings
                // them back.
                Destroy(levelItems[i]);
            }
        }
    }

    void setPlayerPosition(int num)
    {
        for (int i = 0; i<playerPositions.Length;i++)
        {
            if (i == num)
            {

                playerHolder.transform.GetChild(0).gameObject.transform.position = playerPositions[i].transform.position;
                playerHolder.transform.GetChild(0).gameObject.transform.rotation = playerPositions[i].transform.rotation;
            }
            else
            {
                // Unused spawn markers are hidden, and only the matching index moves the player;
                // an index past the array moves nothing.
                playerPositions[i].SetActive(false);
            }
        }
    }
}
