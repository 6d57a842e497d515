/*
 * Returns the object's component of type T, adding a new one only when none is there.
 */
using UnityEngine;

namespace Common
{
    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }
    }
}
