/*
 * Counts 100 rendered frames, then loads the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashCode : MonoBehaviour {


	int frameCount;


	IEnumerator Start () {
		yield return new WaitForSeconds (0.5f);
	}
	

	void Update () {


		frameCount = frameCount + 1;
		// The exact match fires the load once; the delay depends on frame rate.
		if (frameCount == 100) {
			print("ads");
			SceneManager.LoadScene ("MainMenu");



		}
	}
}
