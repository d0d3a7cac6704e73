/*
 * Chooses which connected spline a train follows at connected control points. Entering a
 * JunctionType trigger records whether a turn is required, its direction and the branch index, and
 * leaving the trigger clears them. When the SplineController reaches a connected control point,
 * OnCPReached picks a branch. Outside a junction it uses a level-specific rule. Inside one it
 * compares pressedTurnDirection with the required direction, then either switches spline or shows
 * game over. A TrainInputController must be on this object or a parent.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using FluffyUnderware.DevTools;
using FluffyUnderware.Curvy.Controllers;

namespace FluffyUnderware.Curvy.Examples
{
	[ExecuteInEditMode]
	public class JunctionController : MonoBehaviour
	{
		[HideInInspector]
		public bool isJunction = false;
		[HideInInspector]
		public bool shouldTurn = false;
		TrainInputController m_TrainInputController;
		[HideInInspector]
		public SplineController[] m_SplineControllers;

		/// <summary>
		/// Cached in Start and used only by the level-specific branch rule outside junctions.
		/// </summary>
		int currentLevel;

		[HideInInspector]
		public bool followDirection = false;

		[HideInInspector]
		public TurnDirection pressedTurnDirection = TurnDirection.none;

		[HideInInspector]
		public JunctionProperties m_junctionType = new JunctionProperties();

		void Start ()
		{
			// Clears junction state, slider and turn hint before the first control point can be
			// handled.
			Reset (true);
			m_TrainInputController = GetComponentInParent<TrainInputController> ();
			m_SplineControllers = m_TrainInputController.m_SplineControllers;

			SplineController spController = this.GetComponent<SplineController> ();
			spController.OnControlPointReached.AddListenerOnce (OnCPReached);

			currentLevel = SceneController.instance.currentLevel;
		}

		void OnTriggerEnter(Collider other)
		{
			if (other.GetComponent<JunctionType> ()) {
				isJunction = true;
				// The junction data is copied here, so the turn decision works only while the
				// trigger is still entered, because OnTriggerExit resets everything.
				shouldTurn = other.GetComponent<JunctionType> ().shouldTurn;
				
				m_junctionType.m_turnDirection =  other.GetComponent<JunctionType> ().m_junctionProperties.m_turnDirection;
				m_junctionType.turn_index =  other.GetComponent<JunctionType> ().m_junctionProperties.turn_index;
			}
				
			//处理Turn UI 提示
			if (other.tag == "TurnIndicator") {
				// Turn indicator colliders sit under a JunctionType and show a left or right turn
				// hint ahead of the junction.
				if (other.GetComponentInParent<JunctionType> ().m_junctionProperties.m_turnDirection == TurnDirection.left) {
					//显示: 左转
					LevelsUIManager.instance.ShowTurnAheadUI(true);
				} else {
					//显示: 右转
					LevelsUIManager.instance.ShowTurnAheadUI(false);
				}
			}
		}

		void OnTriggerExit(Collider other)
		{
			if (other.GetComponent<JunctionType> ()) {
				Reset (true);
			}
		}

		void Reset(bool resetSlider)
		{
			isJunction = false;

			// Reset(false), used after a successful turn, clears only isJunction and the hint.
			// Direction, index and shouldTurn stay until the trigger is left.
			if (resetSlider) {
				if (LevelsUIManager.instance != null && LevelsUIManager.instance.turnSlider != null) {
					LevelsUIManager.instance.turnSlider.value = 0;
				}
				m_junctionType.m_turnDirection = TurnDirection.none;
				m_junctionType.turn_index = -1;
				shouldTurn = false;
			}

			if (LevelsUIManager.instance != null)
				LevelsUIManager.instance.HideTurnAheadUI ();
		}

		void OnCPReached (CurvySplineMoveEventArgs e)
		{
			if (e.ControlPoint.Connection) {
				if (isJunction == false) {
					Debug.Log (this.gameObject + "BIBIBIBIB:" + followDirection );
					Debug.Log ("e.ControlPoint.name:" + e.ControlPoint.name);
					int i_followDirection;

					// && binds tighter than || inside the parentheses. So index 1 is chosen when
					// followDirection is set and either the level is 10, or the level is 11 and
					// both points are named CP0000. Otherwise index 0.
					if (followDirection == true && (e.ControlPoint.name == "CP0000" && e.ControlPoint.Connection.OtherControlPoints (e.ControlPoint) [0].name == "CP0000" && currentLevel == 11 ||
					                                currentLevel == 10)) {
						i_followDirection = 1;
					} else {
						i_followDirection = 0;
					}

					e.Follow (e.ControlPoint.Connection.OtherControlPoints (e.ControlPoint) [i_followDirection], ConnectionHeadingEnum.Auto);
					SplineController spCtrl = this.GetComponent<SplineController> ();
					// After Follow, e.Spline and e.TF describe the new spline, and they are copied
					// into the controller.
					spCtrl.Spline = e.Spline;
					spCtrl.RelativePosition = e.TF;
					return;
				}

				#region 正常弯道逻辑


				int CPindex = -1;

				 Debug.Log ("shouldTurn:" + shouldTurn);
				 Debug.Log ("pressedTurnDirection:" + pressedTurnDirection);
				 Debug.Log ("m_junctionType.m_turnDirection:" + m_junctionType.m_turnDirection);

				// Example with turn_index 1 and left required: pressing left picks index 1. If no
				// turn is required and nothing is pressed, (1 + 1) % 2 = 0 picks the other branch.
				// Any other combination leaves -1 and ends in game over.
				if (shouldTurn && pressedTurnDirection == m_junctionType.m_turnDirection) {
					 Debug.Log ("pawa:");
					CPindex = m_junctionType.turn_index;
				} else if (!shouldTurn && pressedTurnDirection == TurnDirection.none) {
					 Debug.Log ("lagra");
					CPindex = (m_junctionType.turn_index + 1) % 2;
				}
				 Debug.Log ("CPindex:" + CPindex);

				
				if (CPindex != -1) {
					e.Follow (e.ControlPoint.Connection.OtherControlPoints (e.ControlPoint) [CPindex], ConnectionHeadingEnum.Auto);
					SplineController spCtrl = this.GetComponent<SplineController> ();
					spCtrl.Spline = e.Spline;
					spCtrl.RelativePosition = e.TF;
					Reset (false);
				} else {
					//Game over
					LevelsUIManager.instance.LockScreens (ScreenName.GameOverScreen, false);
					LevelsUIManager.instance.SetGameOverText ("\"你忘了转弯\"");
				}


				#endregion
	                
			}
		}
	}
}
