// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement): logging, saved keys, files, screen, raycasts against boxes, camera
// projection, renderers, animator parameters and attributes. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Not Unity's API: every logged line, for the host to read.</summary>
        public static readonly List<string> messages = new List<string>();

        public static void Log(object message)
        {
            messages.Add(message + "");
            Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json fills public fields and properties by exact name, whereas Unity's
        /// JsonUtility skips properties and also fills private fields marked SerializeField.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    /// <summary>The host sets the size.</summary>
    public static class Screen
    {
        public static int width = 1000, height = 600;
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box around the object's position; rotation and scale are not applied.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>
        /// The layerMask is ignored and only enabled BoxColliders on active objects are tested. A
        /// box the ray starts inside is hit at distance 0 here, whereas Unity does not detect
        /// colliders that contain the ray's origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (BoxCollider box in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()))
            {
                if (!box.enabled || box.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
                Vector3 min = box.transform.position + box.center - box.size / 2, max = min + box.size;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (min[i] - ray.origin[i]) / ray.direction[i], t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                    if (float.IsNaN(t1) || float.IsNaN(t2)) continue;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance) hit = new RaycastHit { collider = box, distance = near };
            }
            return hit.collider != null;
        }
    }

    /// <summary>A perspective camera over the whole screen.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        private Vector3 Half
        {
            get { float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2); return new Vector3(tan * Screen.width / Screen.height, tan, 1); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector3 half = Half;
            return new Vector3((p.x / (p.z * half.x) + 1) * Screen.width / 2, (p.y / (p.z * half.y) + 1) * Screen.height / 2, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 half = Half;
            var d = new Vector3((2 * position.x / Screen.width - 1) * half.x, (2 * position.y / Screen.height - 1) * half.y, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Renderer : Behaviour
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        private readonly Dictionary<int, float> _weights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value) => _weights[index] = value;
        public float GetBlendShapeWeight(int index) => _weights.TryGetValue(index, out float v) ? v : 0;
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public void SetTexture(string name, Texture2D value) => _properties[name] = value;
        public Texture2D GetTexture(string name) => _properties.TryGetValue(name, out object v) ? (Texture2D)v : null;
        public void SetFloat(string name, float value) => _properties[name] = value;
        public float GetFloat(string name) => _properties.TryGetValue(name, out object v) ? (float)v : 0;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        /// <summary>
        /// Any name is stored here, while Unity only sets parameters defined in the animator's
        /// controller and logs a warning for the others.
        /// </summary>
        public void SetFloat(string name, float value) => _parameters[name] = value;
        public float GetFloat(string name) => _parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public void SetBool(string name, bool value) => _parameters[name] = value;
        public bool GetBool(string name) => _parameters.TryGetValue(name, out object v) && (bool)v;
    }

    public class SerializeField : Attribute { }

    /// <summary>
    /// The bounds are dropped, while Unity's RangeAttribute keeps them in public min and max
    /// fields.
    /// </summary>
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    public class ExecuteInEditMode : Attribute { }

    public class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { public bool interactable = true; }

    public class Image : Behaviour { public Color color; }

    public class Text : Behaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public bool isLoaded;
    }

    /// <summary>Keeps the names of the loaded scenes; loading one builds nothing.</summary>
    public static class SceneManager
    {
        private static readonly List<string> loaded = new List<string>();

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // The scene counts as loaded at once here, while in Unity a scene loaded this way
            // finishes loading on the next frame.
            if (mode == LoadSceneMode.Single) loaded.Clear();
            loaded.Add(sceneName);
        }

        public static bool UnloadScene(string sceneName) => loaded.Remove(sceneName);
        public static Scene GetSceneByName(string name) => new Scene { name = name, isLoaded = loaded.Contains(name) };
    }
}
