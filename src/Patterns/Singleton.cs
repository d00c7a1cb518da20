using UnityEngine;

namespace PG.Patterns
{
    /// <summary>
    /// The one T of the scene, found on first use and kept while it lives.
    /// </summary>
    public static class Singleton<T> where T : Object
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (!_instance) _instance = Object.FindObjectOfType<T>();
                return _instance;
            }
        }
    }
}
