/*
 * Returns a component of type T from a GameObject, adding one only when GetComponent finds none,
 * so an existing instance is reused rather than a second being added.
 */
using UnityEngine;

namespace SylaLio
{
    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();

            if (component == null)
                component = gameObject.AddComponent<T>();

            return component;
        }

        /// <summary>
        /// The MonoBehaviour and Transform forms look up and add on the GameObject that holds that
        /// component.
        /// </summary>
        public static T GetOrAddComponent<T>(this MonoBehaviour mono) where T : Component
        {
            var component = mono.GetComponent<T>();

            if (component == null)
                component = mono.gameObject.AddComponent<T>();

            return component;
        }

        public static T GetOrAddComponent<T>(this Transform tr) where T : Component
        {
            var component = tr.GetComponent<T>();

            if (component == null)
                component = tr.gameObject.AddComponent<T>();

            return component;
        }


    }
}
