using System;
using System.Linq;
using UnityEngine;

namespace prefabs
{
    /// <summary>
    /// Shows one window at a time, found by name among the scene's windows.
    /// </summary>
    public static class Window
    {
        private static FullscreenWindow _current;

        public static void Show(string name)
        {
            Show<FullscreenWindow>(name, null);
        }

        /// <summary>
        /// init runs before the window is shown, so the window's OnEnable sees its data.
        /// </summary>
        public static void Show<T>(string name, Action<T> init)
        {
            HideSilently();
            _current = Find(name);
            if (init != null)
                init(_current.GetComponent<T>());
            _current.gameObject.SetActive(true);
        }

        public static void HideSilently()
        {
            if (_current)
                _current.Hide();
            _current = null;
        }

        public static FullscreenWindow Find(string name)
        {
            return Resources.FindObjectsOfTypeAll<FullscreenWindow>().First(w => w.name == name);
        }
    }
}
