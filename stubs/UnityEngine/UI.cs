// A plain stand-in for the Unity engine, which is not available here: scenes, events, UI and video.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        internal static string active = "";

        /// <summary>Raised after a load, once the old scene's objects are gone: the host builds the new scene here.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void OnLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        internal static void Reset() { active = ""; sceneLoaded = null; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }

        internal UnityEvent Copy() => new UnityEvent { listeners = new List<UnityAction>(listeners) };
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
    }
}

namespace UnityEngine.UI
{
    /// <summary>A UI image; the event system hits it by its rect (sizeDelta times scale) while raycastTarget is set.</summary>
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool raycastTarget = true;
        public bool preserveAspect;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public struct ColorBlock
    {
        public float colorMultiplier;
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
    }

    public class Selectable : Behaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public bool interactable = true;
        public Transition transition = Transition.ColorTint;
        public ColorBlock colors;
        public SpriteState spriteState;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only the button and interactable are checked here, unlike Unity, which also ignores
            // clicks while the button is not active and enabled.
            if (eventData.button == PointerEventData.InputButton.Left && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// The value is neither clamped nor reported here, unlike Unity, which keeps it within the
        /// slider's minimum and maximum and raises onValueChanged.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        /// <summary>
        /// Nothing in this stub ever raises this event, unlike Unity, which raises it when playback
        /// reaches the end of the video.
        /// </summary>
        public event EventHandler loopPointReached;
    }
}
