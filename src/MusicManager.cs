/*
 * Keeps one music object alive across scene loads while the loaded scene index is below 4. It
 * destroys the object at index 4 or above, and destroys any duplicate on Start.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public static MusicManager instance;

	private void Start(){

		if (!instance) {
			instance = this;
		} 

		else {
			Destroy (gameObject);
		}
	}

	private void Update(){
		
		if (Application.loadedLevel < 4) {
			DontDestroyOnLoad (transform.gameObject);
		} 
		else{		
			Destroy(transform.gameObject);
		}
	}
}
