using UnityEngine;

/// <summary>
/// Cycles through the camera views, one active at a time. The first call shows the first view.
/// </summary>
public class VehicleCameraController : MonoBehaviour {

    public GameObject[] CameraViews;
    int currentView = -1;

    public void ChangeCameraView() {
        currentView = (currentView + 1) % CameraViews.Length;
        for (int i = 0; i < CameraViews.Length; i++) {
            CameraViews[i].SetActive(i == currentView);
        }
    }
}
