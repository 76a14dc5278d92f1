using UnityEngine;

namespace lib
{
    /// <summary>
    /// Base of the app's managers: one live instance, made on first use when no scene holds one and
    /// kept across scene loads.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Called first in Awake. A second copy removes its component and gets false.
        /// </summary>
        protected bool claimInstance()
        {
            if (instance == null)
                instance = (T)this;
            else if (instance != this)
            {
                Destroy(this);
                return false;
            }
            DontDestroyOnLoad(gameObject);
            return true;
        }
    }
}
