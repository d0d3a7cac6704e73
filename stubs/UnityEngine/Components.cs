// Plain stand-in of the Unity engine: the animator, audio, UI and event-system components the
// scripts touch, and the Android bridge. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // A one-shot plays for its clip's length in scaled time.
    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool mute;
        bool playing;
        float oneShotEnd;
        /// <summary>Stand-in only: the clip that PlayOneShot last played.</summary>
        public AudioClip lastOneShot;

        public bool isPlaying { get { return playing || Time.time < oneShotEnd; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; oneShotEnd = 0; }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
            oneShotEnd = Math.Max(oneShotEnd, Time.time + clip.length);
        }
    }

    /// <summary>
    /// The host's Android activity. Each call is logged and recorded; it never calls back into the
    /// game, so billing stays unpaid and an ad never grants its reward.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Stand-in only: the calls made on the activity, in order.</summary>
        public static readonly List<string> Calls = new List<string>();

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }

        public void Call(string methodName, params object[] args)
        {
            string call = args.Length == 0 ? methodName : methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log("[activity] " + call);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public float fillAmount = 1; }

    public class Slider : Behaviour
    {
        float sliderValue;
        /// <summary>Called when the value changes, as the scene's wiring would.</summary>
        public Action<float> onValueChanged;

        public float value
        {
            get { return sliderValue; }
            set { if (sliderValue == value) return; sliderValue = value; if (onValueChanged != null) onValueChanged(value); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Only lets the scripts' using compile.
    internal interface ISocialPlatform { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene is loaded at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { LoadScene(Engine.scenes.FindIndex(s => s.Key == sceneName)); }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene, name = Engine.scenes[Engine.activeScene].Key };
        }
    }
}
