// Part of the engine stand-in (UnityEngine): Animator (records parameters, ends a triggered state after a fixed time), AnimationCurve.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public const float StateLength = 1;

        static readonly Dictionary<int, string> _names = new();
        readonly Dictionary<int, bool> _bools = new();
        readonly Dictionary<int, float> _floats = new();
        float _left;
        int _state;

        public readonly List<string> triggers = new();

        public readonly List<StateMachineBehaviour> behaviours = new();

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name)
            {
                h = (h ^ c) * 16777619;
            }
            _names[(int)h] = name;
            return (int)h;
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));

        public void SetTrigger(int id)
        {
            triggers.Add(_names.TryGetValue(id, out var name) ? name : id.ToString());
            _state = id;
            // Every triggered state ends after StateLength seconds of Update, whatever its clip,
            // whereas Unity takes the length from the state's animation.
            _left = StateLength;
        }

        /// <summary>
        /// A parameter the controller never declared is simply stored here, whereas Unity warns
        /// that it does not exist.
        /// </summary>
        public void SetBool(string name, bool value) => _bools[StringToHash(name)] = value;

        public bool GetBool(string name) => _bools.TryGetValue(StringToHash(name), out var v) && v;

        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);

        public void SetFloat(int id, float value) => _floats[id] = value;


        void Update()
        {
            if (_left > 0 && (_left -= Time.deltaTime) <= 0)
            {
                foreach (var b in behaviours.ToArray())
                {
                    b.OnStateExit(this, new AnimatorStateInfo { shortNameHash = _state }, 0);
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash;
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public record struct Keyframe(float time, float value);

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        /// <summary>
        /// Interpolates in straight lines between keys and holds the end values outside them,
        /// whereas Unity's curve follows each key's tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            int i = Array.FindIndex(keys, k => k.time >= time);
            if (i <= 0)
            {
                return keys.Length == 0 ? 0 : keys[i < 0 ? keys.Length - 1 : 0].value;
            }
            var a = keys[i - 1];
            return Mathf.Lerp(a.value, keys[i].value, (time - a.time) / (keys[i].time - a.time));
        }
    }
}
