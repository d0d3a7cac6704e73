/*
 * Six seconds after start, asks SceneController to load the next scene.
 */
using UnityEngine;

public class SplashController : MonoBehaviour {

   
    void Start () {
        Invoke("gotoNextScene", 6f);
    }
	
	
	void Update () {
		
	}

    void gotoNextScene () {
        SceneController.instance.NextScene();
    }
}
