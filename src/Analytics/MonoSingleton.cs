/*
 * Lazily provides one shared component of type T: the first read of Instance looks for an existing
 * T in the loaded scenes and, if none is found, creates a GameObject named after T, keeps it
 * across scene loads and adds T to it.
 */
using UnityEngine;

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour where T: MonoBehaviour
    {

        private static T s_Instance;
        private static bool s_IsDestroyed;

        /// <summary>
        /// Gets the Instance.
        /// </summary>
        public static T Instance
        {
            get
            {
                // The flag is static per T and is never reset, so once any T has been destroyed,
                // Instance returns null for the rest of the run.
                if (s_IsDestroyed)
                {
                    return null;
                }
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(T)) as T;
                    if (s_Instance == null)
                    {
                        // Search failed, so create new.
                        var go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        s_Instance = go.AddComponent(typeof(T)) as T;
                    }
                }
                return s_Instance;
            }
        }

        protected virtual void OnDestroy()
        {
            if (s_Instance)
            {
                Destroy(s_Instance);
            }
            s_Instance = null;
            s_IsDestroyed = true;
        }
    }
}
