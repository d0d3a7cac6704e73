using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Splash : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine(loadScene());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void gotoscene1() {
			}

			IEnumerator loadScene() {
			// Uses scaled time, so a Time.timeScale of 0 holds the splash.
			yield return new WaitForSeconds(12);
			SceneManager.LoadScene("Sample");
			}
}
