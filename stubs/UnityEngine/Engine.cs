// Stand-in for the Unity engine: the frame loop that a caller steps with Tick, in place of the
// engine's player loop. Not part of the engine's API.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(float time, Object target, Action action)> timers = new List<(float, Object, Action)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static float now;

        /// <summary>Empties the scene, the timers and PlayerPrefs.</summary>
        public static void Clear()
        {
            objects.Clear();
            timers.Clear();
            touching.Clear();
            PlayerPrefs.values.Clear();
            now = 0;
        }

        /// <summary>
        /// One frame: Start before a script's first frame, trigger contacts, Start for scripts that
        /// the contacts brought, Update, due Invoke calls and delayed Destroy, then LateUpdate.
        /// Inactive objects and disabled scripts are skipped.
        /// </summary>
        public static void Tick()
        {
            now += Time.deltaTime;
            StartScripts();
            Contacts();
            List<MonoBehaviour> live = StartScripts();
            Send(live, "Update");
            foreach (var timer in timers.Where(t => t.time <= now).ToList())
            {
                timers.Remove(timer);
                if (timer.target)
                {
                    timer.action();
                }
            }
            Send(live, "LateUpdate");
        }

        /// <summary>Start for each live script that has not had it; returns the live scripts.</summary>
        static List<MonoBehaviour> StartScripts()
        {
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start", new object[0]);
            }
            return live;
        }

        static void Send(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.Send(message, new object[0]);
            }
        }

        internal static void After(float seconds, Object target, Action action)
        {
            timers.Add((now + seconds, target, action));
        }

        /// <summary>Awake for every script of an object that is active in the scene, the first time it is.</summary>
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Send("Awake", new object[0]);
            }
            foreach (Transform child in go.transform)
            {
                Awaken(child.gameObject);
            }
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled);
        }

        /// <summary>
        /// Contacts of a collider that is switched off end at once, so an overlap once it is on
        /// again is a new contact.
        /// </summary>
        internal static void EndContacts()
        {
            HashSet<Collider2D> on = Colliders().ToHashSet();
            touching.RemoveWhere(pair => !on.Contains(pair.Item1) || !on.Contains(pair.Item2));
        }

        /// <summary>Two colliders whose boxes begin to overlap both get OnTriggerEnter2D.</summary>
        static void Contacts()
        {
            List<Collider2D> colliders = Colliders().ToList();
            var overlaps = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (Mathf.Abs(a.Center.x - b.Center.x) * 2 < a.size.x + b.size.x && Mathf.Abs(a.Center.y - b.Center.y) * 2 < a.size.y + b.size.y)
                    {
                        overlaps.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Touch(a, b);
                            Touch(b, a);
                        }
                    }
                }
            }
            touching = overlaps;
        }

        static void Touch(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (self && other)
                {
                    b.Send("OnTriggerEnter2D", new object[] { other });
                }
            }
        }
    }
}
