// Part of the engine stand-in (UnityEngine): Host, the API the host program and the tests play the engine with.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Type[] _fillable =
        {
            typeof(GameObject), typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(InputField), typeof(CanvasGroup)
        };

        internal static double _now;

        public static void Step(float deltaTime)
        {
            _now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)_now;
            var behaviours = Behaviour._all.ToArray();
            var routines = Coroutine._all.ToArray();
            foreach (var b in behaviours.Where(b => b._on))
            {
                b.Begin();
            }
            foreach (var b in behaviours.Where(b => b._on))
            {
                b.Begin();
                // Only Update is sent each step; unlike Unity, which also calls FixedUpdate and
                // LateUpdate, this stub never calls them.
                b.Call("Update");
            }
            foreach (var c in routines)
            {
                if (!c._done && (c._waitFor == null || c._waitFor._done) && _now >= c._until)
                {
                    c._waitFor = null;
                    c.Advance();
                }
            }
            Coroutine._all.RemoveAll(c => c._done);
        }

        public static void Run(float seconds, float step = 0.1f)
        {
            for (float left = seconds; left > 1e-5f; left -= step)
            {
                Step(Math.Min(step, left));
            }
        }

        public static void SetScreen(int width, int height, float dpi = 0, bool fullScreen = false)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
            Screen.fullScreen = fullScreen;
            // Here OnRectTransformDimensionsChange reaches every enabled UIBehaviour, and only
            // when SetScreen runs; Unity sends it to a component whenever its RectTransform's size
            // changes.
            foreach (var b in Behaviour._all.Where(b => b is UIBehaviour && b._on).ToArray())
            {
                b.Call("OnRectTransformDimensionsChange");
            }
        }

        public static void Reset()
        {
            foreach (var g in GameObject._live)
            {
                g._destroyed = true;
                g._components.ForEach(c => c._destroyed = true);
            }
            GameObject._live.Clear();
            Behaviour._all.Clear();
            Coroutine._all.Clear();
            PlayerPrefs.DeleteAll();
            Input.SetTouches();
            EventSystem.pointerOverUI = false;
            Application.quitRequested = false;
            _now = 0;
            Time.time = Time.deltaTime = 0;
            SetScreen(1920, 1080);
        }

        public static string Render()
        {
            var sb = new StringBuilder();
            foreach (var g in GameObject._live.Where(g => g.transform.parent == null))
            {
                Render(g, "", sb);
            }
            return sb.ToString();
        }

        static void Render(GameObject g, string path, StringBuilder sb)
        {
            if (!g.activeSelf)
            {
                return;
            }
            path += g.name;
            var shown = g._components.OfType<Behaviour>().Where(c => c.enabled).Select(c => c switch
            {
                Text t => "\"" + t.text + "\"",
                Image i => i.sprite ? i.sprite.name : "-",
                Slider s => s.value.ToString("F2", CultureInfo.InvariantCulture),
                Button b => b.interactable ? "[button]" : "[button off]",
                InputField f => f.text,
                _ => null
            }).Where(s => s != null).ToArray();
            if (shown.Length > 0)
            {
                sb.Append(path).Append(": ").AppendJoin(" ", shown).Append('\n');
            }
            foreach (Transform child in g.transform)
            {
                Render(child.gameObject, path + "/", sb);
            }
        }

        public static T AddFilled<T>(GameObject go) where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) == null && _fillable.Contains(f.FieldType))
                {
                    var child = new GameObject(f.Name);
                    child.transform.SetParent(go.transform, false);
                    object v = child;
                    if (f.FieldType != typeof(GameObject))
                    {
                        v = child.AddComponent(f.FieldType);
                        if (v is Button b)
                        {
                            b.image = child.AddComponent<Image>();
                        }
                    }
                    f.SetValue(c, v);
                }
            }
            go.Attach(c);
            return c;
        }
    }
}
