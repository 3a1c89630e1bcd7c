using System.Collections.Generic;
using UnityEngine;

namespace ScriptableCore
{
    /// <summary>
    /// A shared list asset that holds each item once.
    /// </summary>
    public abstract class Set<T> : ScriptableObject
    {
        public List<T> items = new List<T>();

        public void Add(T item)
        {
            if (!items.Contains(item)) items.Add(item);
        }

        public void Remove(T item)
        {
            items.Remove(item);
        }
    }
}
