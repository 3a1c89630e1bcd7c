// A stand-in for the Unity engine, not the engine: UI parts, events, the event system that the
// host presses UI objects through, and scene loading.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData {}

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class EventSystem : MonoBehaviour
    {
        GameObject pressed;

        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        /// <summary>
        /// True while the player presses a UI object.
        /// </summary>
        public bool IsPointerOverGameObject() => pressed != null;

        // The host's side: the player presses a UI object, and lets it go.
        public void Press(GameObject target)
        {
            pressed = target;
            foreach (var handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
        }

        public void Release()
        {
            foreach (var handler in pressed.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
            pressed = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame, every object not kept by DontDestroyOnLoad is destroyed and the
        /// scene is built by the host's builder for that name.
        /// </summary>
        public static void LoadScene(string sceneName) => PlayerLoop.nextScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = PlayerLoop.scene };
    }
}

namespace UnityEngine.Playables
{
    // EndGameManager names this namespace and uses nothing in it.
    internal static class Unused {}
}
