using UnityEngine;
public class SocailManager : MonoBehaviour {


	public GameObject SoundOnBtn;
	public GameObject SoundOffBtn;
	public GameObject StartMenuScene;
	public GameObject ShopScene;
	public GameObject levelSelectionScene;
	public GameObject loadingScene;

	// Use this for initialization
	void Start () {
	
		// GameManager.Scene is 0 on a return to main; after a restart or next level the race loads again.
		StartMenuScene.SetActive (GameManager.Scene == 0);
		ShopScene.SetActive (false);
		levelSelectionScene.SetActive (false);
		loadingScene.SetActive (GameManager.Scene != 0);
		// The first launch stores 1, so sound is on until the player turns it off.
		if (!PlayerPrefs.HasKey ("SoundControll")) {
			PlayerPrefs.SetInt ("SoundControll", 1);
		}
		if (PlayerPrefs.GetInt ("SoundControll") == 0) {

			AudioListener.volume = 0f;
		} else {
			AudioListener.volume = 1f;
		}

		// Creates the cash key with 0 when it is absent, so later reads find a stored value.
		if(PlayerPrefs.HasKey("playerCash")){

		} else {
			PlayerPrefs.SetInt ("playerCash",0);
		}

		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Each button hides itself and shows the opposite one, and the choice is stored in
	/// "SoundControll".
	/// </summary>
	public void SoundOn(){
		SoundOnBtn.SetActive (false);
		SoundOffBtn.SetActive (true);

		PlayerPrefs.SetInt ("SoundControll", 1);
		AudioListener.volume = 1f;
	}

	public void SoundOff(){
		SoundOffBtn.SetActive (false);
		SoundOnBtn.SetActive (true);

		PlayerPrefs.SetInt ("SoundControll", 0);
		AudioListener.volume = 0f;
	}

	public void openThisLink(string link){
		Application.OpenURL (link);
	}

	public void gotoShop(){
		ShopScene.SetActive (true);
		StartMenuScene.SetActive (false);
	}

	public void getUserName(){
		// Stores an empty string under "playerName".
		PlayerPrefs.SetString ("playerName", string.Empty);
	}

	public void quitGame(){
		Application.Quit();
	}
}
