// Part of the engine stand-in (UnityEngine): Time, Random, Debug, PlayerPrefs, Application, Screen, LayerMask, Resources, art and sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, whereas Unity's value can return exactly 1.
        /// </summary>
        public static float value => (float)_random.NextDouble();

        public static void InitState(int seed) => _random = new System.Random(seed);

        public static float Range(float min, float max) => min + value * (max - min);

        public static int Range(int min, int max) => min < max ? _random.Next(min, max) : min;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> _ints = new();

        public static void SetInt(string key, int value) => _ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => _ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteAll() => _ints.Clear();
        /// <summary>
        /// Values live only in memory and Save writes nothing, whereas Unity keeps PlayerPrefs
        /// across runs.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>
        /// Only raises the flag, whereas Unity closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; }
        public static bool fullScreen { get; set; }
    }

    public static class LayerMask
    {
        public static readonly List<string> layerNames = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "ignoreDuringVisit", "ignoreDuringVisitAndIntro"
        };

        public static int NameToLayer(string layerName) => layerNames.IndexOf(layerName);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new();

        public static T Load<T>(string path) where T : Object
        {
            // Any path yields a new object named after it and never null, whereas Unity returns
            // null for a missing asset.
            if (!_loaded.TryGetValue(path, out var o) || !(o is T))
            {
                _loaded[path] = o = (Object)Activator.CreateInstance(typeof(T));
                o.name = path;
            }
            return (T)o;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            GameObject._live.OfType<T>().Concat(GameObject._live.SelectMany(g => g._components).OfType<T>()).ToArray();
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public readonly List<AudioClip> played = new();

        public void Play() => played.Add(clip);

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class ParticleSystem : Component
    {
        public float time;
    }
}
