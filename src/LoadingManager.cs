/*
 * Loads the scene named LevelName in the background with activation held back. It mirrors progress
 * on the slider, shows Almost Ready past half, and from Update schedules ActivateScene after 1.3
 * seconds so the loaded scene can switch in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour {

	public Text loadingText;
	public string LevelName;
	public Slider loadingSlider;

	AsyncOperation asyncOper;

	// Use this for initialization
	void Start () {

		startLoading ();
	}

	public void startLoading(){
	
		StartCoroutine(load());

	}

	IEnumerator load(){
	
		asyncOper = Application.LoadLevelAsync (LevelName);
		// With activation held back, progress stops at 0.9 until allowSceneActivation is set to
		// true.
		asyncOper.allowSceneActivation = false;
		yield return asyncOper;
	}

	void AlmostReady(){
	
		loadingText.text = "Almost Ready";
	}
	public void ActivateScene(){
	
		asyncOper.allowSceneActivation = true;
	}

	// Update is called once per frame
	float num;	
	void Update () {
		loadingSlider.value = asyncOper.progress;
	
		if (asyncOper.progress > 0.5f) {
			AlmostReady ();
		}

		Invoke ("ActivateScene", 1.3f);


			
	}
	
}
