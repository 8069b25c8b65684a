/*
 * Drives the vehicle shop. moveLeft and moveRight cycle index through 0 to 3 with wraparound,
 * showing one vehicle and its description. vehiclesSelection stores the choice in
 * TruckSwitchManager.SELECTED_TRUCK, resets currentLevel to 0 and opens the loading screen.
 */
using UnityEngine;

public class SelectionManager : MonoBehaviour {

	public GameObject[] vehicles;
	public GameObject[] descriptions;
	public GameObject ShopScene;
	public GameObject levelSelectionScene;
	public GameObject mMainMenu;

	public GameObject Loading; 
	public string levelName;
	private void Awake(){
		Time.timeScale = 1;
	}

	public void backToMain(){
		ConsoliAds.Instance.ShowInterstitial (2);
		mMainMenu.SetActive (true);
		ShopScene.SetActive (false);
	}
	int index;
	public void vehiclesSelection(int num){
		TruckSwitchManager.SELECTED_TRUCK = num;
		Loading.SetActive (true);
		ShopScene.SetActive (false);
        PlayerPositionManager.currentLevel = 0;
    }

	public void changeDiscription(int number){
		for (int i = 0; i < descriptions.Length; i++) {
			if (number == i) {
				descriptions [i].SetActive (true);
			}
			else{
				descriptions [i].SetActive(false);
			}
		}
	}

	private void showAndHide(int number){
		for (int i = 0; i < vehicles.Length; i++) {
			if (number == i) {
				vehicles [i].SetActive (true);
			} else {
				vehicles [i].SetActive (false);
			}
		}
	}

	public void moveLeft(){

		// Wraps from 0 to 3, so vehicles and descriptions each need four entries. For example,
		// moving left from index 0 shows entry 3.
		if (index <= 0) {
			index = 3;
		}
		else{
			index--;
		}
		showAndHide (index);
		changeDiscription (index);
	}

	public void moveRight(){
	
		if (index >= 3) {
			index = 0;
		} else {
			index ++;
		}
		showAndHide (index);
	changeDiscription (index);
	}

}
