// Stand-in for Unity's engine: the UI (Text, Image, Button), the event system's pointer raycast and
// scene management, written from what the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        float fadeFrom = 1, fadeTo = 1, fadeStart, fadeTime;
        bool fadeUnscaled;

        /// <summary>The alpha a cross-fade has reached by now.</summary>
        public float alpha => Mathf.Lerp(fadeFrom, fadeTo, fadeTime <= 0 ? 1 : (Now - fadeStart) / fadeTime);
        float Now => fadeUnscaled ? Time.unscaledTime : Time.time;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = this.alpha;
            fadeUnscaled = ignoreTimeScale;
            fadeStart = Now;
            fadeTo = alpha;
            fadeTime = duration;
        }
    }

    /// <summary>A button over a screen rect in pixels; the scene wires its click as the inspector would.</summary>
    public class Button : Behaviour
    {
        public Rect rect;
        public Action onClick;

        /// <summary>A press as on a screen: a hidden or disabled button does nothing.</summary>
        public bool Press()
        {
            if (!isActiveAndEnabled) return false;
            onClick?.Invoke();
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        /// <summary>Reports the active buttons whose screen rect holds the point.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject go in Host.objects)
                if (go.GetComponent<Button>() is Button b && b.isActiveAndEnabled && b.rect.Contains(eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = go });
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int index;
        public int buildIndex => index;
        public string name => IsValid() ? SceneManager.scenes[index].name : null;
        public string path => IsValid() ? "Assets/Scenes/" + name + ".unity" : null;
        public bool IsValid() => index >= 0 && index < SceneManager.scenes.Count;
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static int active = -1;

        public static event Action<Scene, Scene> activeSceneChanged;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        public static int sceneCount => active < 0 ? 0 : 1;
        public static Scene GetActiveScene() => new Scene { index = active };
        public static Scene GetSceneAt(int index) => index == 0 ? GetActiveScene() : new Scene { index = -1 };

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.LoadAtEndOfFrame(sceneBuildIndex);
        public static void LoadScene(string sceneName) => LoadScene(scenes.FindIndex(s => s.name == sceneName));

        internal static void Loaded(Scene old)
        {
            if (old.IsValid()) sceneUnloaded?.Invoke(old);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
            activeSceneChanged?.Invoke(old, GetActiveScene());
        }
    }
}
