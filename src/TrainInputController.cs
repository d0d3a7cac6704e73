/*
 * Each frame, on the train's root, copies the HUD speed slider into every spline controller. It
 * also turns the turn slider's sign into a direction for the junction and simple-turn controllers
 * under it. The door methods toggle the door objects and show the matching HUD button.
 */
using UnityEngine;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;

/// <summary>
/// Sits on the train's root. Drives the spline controllers from the speed slider and passes the
/// turn slider's direction to the train's turn controllers.
/// </summary>
public class TrainInputController : MonoBehaviour {

    public SplineController[] m_SplineControllers;
    public GameObject[] m_Doors;
    JunctionController m_JunctionController;
    SimpleTurnController m_SimpleTurnController;

    void Start() {
        // Both are looked up once, as the first match on this object or its children. Either may
        // be missing, hence the checks in Update.
        m_JunctionController = GetComponentInChildren<JunctionController>();
        m_SimpleTurnController = GetComponentInChildren<SimpleTurnController>();
    }

    void Update() {
        for (int i = 0; i < m_SplineControllers.Length; i++) {
            m_SplineControllers[i].Speed = LevelsUIManager.instance.speedSlider.value;
        }

        TurnDirection direction = TurnDirection.none;
        // Any negative value means left and any positive value means right; exactly 0 sends none,
        // so a centred slider clears the pressed direction.
        if (LevelsUIManager.instance.turnSlider.value < 0) {
            direction = TurnDirection.left;
        }
        else if (LevelsUIManager.instance.turnSlider.value > 0) {
            direction = TurnDirection.right;
        }
        if (m_JunctionController) {
            m_JunctionController.pressedTurnDirection = direction;
        }
        if (m_SimpleTurnController) {
            m_SimpleTurnController.pressedTurnDirection = direction;
        }
    }

    public void OpenTrainDoors() {
        SetDoors(true);
        LevelsUIManager.instance.CloseDoorButton.SetActive(true);
    }

    public void CloseTrainDoors() {
        SetDoors(false);
        LevelsUIManager.instance.OpenDoorButton.SetActive(true);
    }

    void SetDoors(bool isOpen) {
        for (int i = 0; i < m_Doors.Length; i++) {
            m_Doors[i].SetActive(isOpen);
        }
    }
}
