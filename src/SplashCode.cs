using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashCode : MonoBehaviour {


	int value;


	IEnumerator Start () {
		yield return new WaitForSeconds (0.5f);
	}
	

	void Update () {


		// Counts frames, not time: MainMenu loads on the 100th frame.
		value = value + 1;
		if (value == 100) {
			print("ads");
			SceneManager.LoadScene ("MainMenu");



		}
	}
}
