/*
 * Holds a level's shared references. On Awake it picks the player's vehicle from SceneController's
 * vehicleNumber, and LockEnvironment likewise leaves just one environment active.
 */
using UnityEngine;

/// <summary>
/// Scene-wide references for a level. Only the vehicle chosen in SceneController stays active.
/// </summary>
public class GameController : MonoBehaviour {

    public static GameController instance;
    public LevelsController m_levelController;
    public VehicleCameraController m_VehicleCameraController;
    public GameObject[] m_vehicles;
    public GameObject m_playerController;
    public GameObject[] m_environments;

    void Awake() {
        instance = this;
        // This needs SceneController from Splash and a number within m_vehicles: vehicleNumber 1
        // keeps Train1 and turns Train0 and Train2 off.
        int vehicleNumber = SceneController.instance.vehicleNumber;
        m_playerController = m_vehicles[vehicleNumber];
        for (int i = 0; i < m_vehicles.Length; i++) {
            m_vehicles[i].SetActive(i == vehicleNumber);
        }
    }

    public void LockEnvironment(int environmentNo) {
        for (int i = 0; i < m_environments.Length; i++) {
            m_environments[i].SetActive(i == environmentNo);
        }
    }
}
