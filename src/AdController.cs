using UnityEngine;

/// <summary>
/// Kept across scenes. Ads and the privacy and exit pages are handled by the host Android
/// activity, which must define methods with these exact names.
/// </summary>
public class AdController : MonoBehaviour {

    public static AdController _AdController;

    void Awake() {
        if (_AdController == null) {
            _AdController = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (_AdController != this) {
            Destroy(gameObject);
        }
    }

    public void showVideo(string tag) {
        CallActivity("showVideo", tag);
    }

    public void ShowADChangePage() {
        CallActivity("ShowADChangePage");
    }

    public void Privacy() {
        CallActivity("Privacy");
    }

    public void exit() {
        CallActivity("exit");
    }

    /// <summary>
    /// Calls the named method on the current Android activity, as gameGift does.
    /// </summary>
    public static void CallActivity(string methodName, params object[] args) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call(methodName, args);
            }
        }
    }
}
