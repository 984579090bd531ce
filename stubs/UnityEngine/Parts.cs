// Stand-in for the Unity engine: the parts the scripts use. The Animator only keeps parameters,
// the AudioSource records what it was asked to play, PlayerPrefs live in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>Keeps its parameters and plays nothing; a trigger reads as a bool that is set.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => (int)GetFloat(name);
    }

    /// <summary>An axis-aligned box of this size around the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Center => transform.position;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest collider on the mask's layers that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var nearest = new RaycastHit2D { distance = distance };
            foreach (Collider2D c in Engine.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float enter = 0, exit = distance;
                float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, center = { c.Center.x, c.Center.y }, half = { c.size.x / 2, c.size.y / 2 };
                for (int axis = 0; axis < 2; axis++)
                {
                    if (d[axis] == 0)
                    {
                        enter = Mathf.Abs(o[axis] - center[axis]) > half[axis] ? float.MaxValue : enter;
                        continue;
                    }
                    float t1 = (center[axis] - half[axis] - o[axis]) / d[axis], t2 = (center[axis] + half[axis] - o[axis]) / d[axis];
                    enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                    exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                }
                if (enter <= exit && enter <= nearest.distance)
                {
                    nearest = new RaycastHit2D { collider = c, distance = enter };
                }
            }
            return nearest;
        }
    }

    public static class LayerMask
    {
        static readonly string[] layers = new string[32];

        static LayerMask()
        {
            layers[8] = "Player";
            layers[9] = "Enemy";
            layers[10] = "Platform";
            layers[11] = "Obstruct";
            layers[20] = "AttackPlayer";
            layers[21] = "AttackEnemy";
        }

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public class SpriteRenderer : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>There is no sound device: it records each clip it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset is read from the Resources folder beside the program. A prefab that the
        /// project cannot ship is a blank placeholder object holding a component of that type, kept
        /// out of the frame loop under an inactive holder.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                return new TextAsset { name = path, text = File.ReadAllText(Directory.GetFiles(folder, Path.GetFileName(path) + ".*")[0]) };
            }
            var holder = new GameObject("Resources");
            holder.SetActive(false);
            var placeholder = new GameObject(Path.GetFileName(path));
            placeholder.transform.parent = holder.transform;
            return placeholder.AddComponent(systemTypeInstance);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}
