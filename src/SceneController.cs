using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes. Holds the chosen level (1-based) and vehicle, and moves between scenes by
/// build index.
/// </summary>
public class SceneController : MonoBehaviour {

    public static SceneController instance;
    public int currentLevel = 1;
    public int vehicleNumber;

    void Awake() {
        // The first copy is kept; a copy loaded with a later scene removes itself.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
    }

    public void NextScene() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void PreviousScene() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void ReloadScene() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void GotoMainMenu() {
        SceneManager.LoadScene("MainMenu");
    }
}
