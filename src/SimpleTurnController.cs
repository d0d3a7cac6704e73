/*
 * Checks the player's turn choice against turn triggers along the track. Entering a trigger that
 * has a TurnType records its direction. If the pressed direction matches, only the turn-ahead UI
 * is hidden; otherwise the game-over screen opens. A "SimpleTurn"-tagged trigger shows the
 * turn-ahead hint. Leaving a TurnType trigger schedules a full reset one second later.
 */
using UnityEngine;

public class SimpleTurnController : MonoBehaviour {

    [HideInInspector]
    public TurnDirection pressedTurnDirection = TurnDirection.none;
    [HideInInspector]
    public TurnDirection m_turnDirection = TurnDirection.none;
    // Use this for initialization
    private void Start() {
        Reset(true);
    }
    void Update() {

    }

    private void OnTriggerEnter( Collider other) {
        if (other.GetComponent<TurnType>()) {
            m_turnDirection = other.GetComponent<TurnType>().m_turnDirection;
            // On a match, Reset(false) leaves the slider and recorded direction alone until the
            // trigger is left.
            if (pressedTurnDirection == m_turnDirection) {//if user pressed correct direction
                Reset(false);
            }
            else {
                LevelsUIManager.instance.LockScreens(ScreenName.GameOverScreen, false);
                LevelsUIManager.instance.SetGameOverText("\"你忘了转弯\"");

            }
        }

        if (other.tag=="SimpleTurn") {
            // The TurnType is looked up on this collider or its parents. Left passes true to the
            // hint UI, and any other direction passes false.
            if (other.GetComponentInParent<TurnType>().m_turnDirection == TurnDirection.left) {
                LevelsUIManager.instance.ShowTurnAheadUI(true);
            }
            else {
                LevelsUIManager.instance.ShowTurnAheadUI(false);
            }
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.GetComponent<TurnType>()) { //when user leaves the trigger
            // Invoke by name runs the parameterless Reset one second later, which sets the slider
            // back to 0 and the direction to none.
            Invoke("Reset", 1);
        }
    }

    private void Reset() {
        Reset(true);
    }
    private void Reset(bool resetSlider) {

        if (resetSlider) {
            LevelsUIManager.instance.turnSlider.value = 0;
            m_turnDirection = TurnDirection.none;
        }
        LevelsUIManager.instance.HideTurnAheadUI();
    }
}
