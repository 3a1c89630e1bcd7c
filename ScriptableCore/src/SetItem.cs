/*
 * Keeps this object's T component in the shared set U while this behaviour is enabled.
 */
using UnityEngine;

namespace ScriptableCore
{
    public class SetItem<T,U> : MonoBehaviour where T : Component where U : Set<T>
    {
        public U set;
        private T item;

        private void Awake()
        {
            item = GetComponent<T>();
            if (item == null)
            {
                Destroy(this);
                return;
            }
        }

        private void OnEnable()
        {
            // Destroy is deferred, so OnEnable may still run after Awake found no T.
            if (item != null) set.Add(item);
        }

        private void OnDisable()
        {
            set.Remove(item);
        }
    }
}
