// Stand-in for the Unity engine (UnityEngine): its static services (Time, Application, PlayerPrefs,
// Input, Debug, Screen, AudioListener, Resources, Physics, Mathf). Plain and in memory; Host.cs
// records what the game asked of the device (URLs opened, quit).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Application
    {
        internal static string levelToLoad;

        public static string loadedLevelName { get; internal set; }

        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            Host.OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            Debug.Log("Quit");
            Host.HasQuit = true;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            // This stub reports the same keys as GetKeyDown, unlike Unity, where GetKeyUp is true
            // only in the frame the key is released.
            return Host.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write("Log: ", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        /// <summary>
        /// The body is empty, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        static void Write(string kind, object message)
        {
            Host.Logs.Add(kind + message);
            Console.Error.WriteLine(kind + message);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Resources
    {
        /// <summary>The asset of that name, any extension, in the Resources folder beside the game.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0])
            {
                // This stub matches only files directly in the folder by bare name, unlike Unity,
                // which also resolves paths into subfolders.
                if (Path.GetFileNameWithoutExtension(file) != path) continue;
                string ext = Path.GetExtension(file).ToLowerInvariant();
                Object asset = ext == ".wav" || ext == ".ogg" || ext == ".mp3" ? new AudioClip() : new Object();
                asset.name = path;
                return asset;
            }
            return null;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Tests the ray against the active colliders on the mask's layers, each a box at its
        /// transform's position sized by its localScale.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction * (1f / direction.magnitude);
            foreach (GameObject g in Host.objects)
            {
                Collider c = g.GetComponent<Collider>();
                if (!c || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                Vector3 center = g.transform.position, half = g.transform.localScale * 0.5f;
                // near starts at 0, so in this stub a ray starting inside a box hits it at
                // distance 0, unlike Unity's Raycast, which skips colliders the ray starts inside.
                float near = 0f, far = maxDistance;
                float[] o = { origin.x - center.x, origin.y - center.y, origin.z - center.z };
                float[] dir = { d.x, d.y, d.z }, size = { half.x, half.y, half.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-6f)
                    {
                        if (Math.Abs(o[i]) > size[i]) far = -1f;
                        continue;
                    }
                    float t1 = (-size[i] - o[i]) / dir[i], t2 = (size[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { distance = near, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }
}
