// Stand-in for the Unity engine's UI, Events, Audio and SceneManagement parts, and a small
// replacement for UI Extensions' TextPic and ScrollSnap.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class VerticalLayoutGroup : Behaviour { }
    public class ContentSizeFitter : Behaviour { }
    public class ToggleGroup : Behaviour { }
}

namespace UnityEngine.UI.Extensions
{
    /// <summary>A Text whose links report their name when clicked.</summary>
    public class TextPic : Text
    {
        public class HrefClickEvent : UnityEvent<string> { }
        public HrefClickEvent onHrefClick = new HrefClickEvent();
        public void ClickHref(string href) { onHrefClick.Invoke(href); }
    }

    /// <summary>Keeps the page, one of its children, that the user swiped to.</summary>
    public class ScrollSnap : Behaviour
    {
        int page;
        public int CurrentPage() { return page; }
        public void NextScreen() { if (page < transform.childCount - 1) page++; }
        public void PreviousScreen() { if (page > 0) page--; }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps named float parameters.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads at the end of the frame: the old scene's objects go, unless kept, and the new one is built.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return Engine.activeScene; }

        internal static void Loaded(Scene scene)
        {
            Engine.Invoke(sceneLoaded, scene, LoadSceneMode.Single);
        }
    }
}
