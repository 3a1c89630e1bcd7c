using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ScriptableCore
{
    /// <summary>
    /// An event asset; raising it calls every GameEventListener registered with it at that moment.
    /// </summary>
    [CreateAssetMenu(
        fileName = "GameEvent",
        menuName = "ScriptableCore/GameEvent",
        order = 0)]
    public sealed class GameEvent : ScriptableObject
    {
        private readonly List<GameEventListener> listeners = new List<GameEventListener>();

        public void Raise()
        {
            // A copy, so a listener that unregisters while it is called does not skip another.
            foreach (var listener in listeners.ToArray())
            {
                listener.OnEventRaised();
            }
        }

        public void RegisterListener(GameEventListener listener)
        {
            listeners.Add(listener);
        }

        public void UnregisterListener(GameEventListener listener)
        {
            listeners.Remove(listener);
        }
    }

    /// <summary>
    /// Hands its event on to Response while the component is enabled.
    /// </summary>
    public class GameEventListener : MonoBehaviour
    {
        public GameEvent Event;
        public UnityEvent Response = new UnityEvent();

        private void OnEnable()
        {
            Event.RegisterListener(this);
        }

        private void OnDisable()
        {
            Event.UnregisterListener(this);
        }

        public void OnEventRaised()
        {
            Response.Invoke();
        }
    }
}
