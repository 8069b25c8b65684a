using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The splash stays up for two seconds before "AllScenes" loads.
		Invoke ("startGame", 2f);
	}

	void startGame(){
		SceneManager.LoadScene ("AllScenes");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
