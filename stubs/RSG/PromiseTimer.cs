// Promise library stand-in (RSG): promises that a frame loop resolves through Update.
using System;
using System.Collections.Generic;

namespace RSG
{
    public struct TimeData
    {
        /// <summary>Seconds since the wait started.</summary>
        public float elapsedTime;
        public float deltaTime;
        public int elapsedUpdates;
    }

    /// <summary>
    /// Unlike RSG's IPromiseTimer, this one has no WaitWhile or Cancel, so a wait ends only when
    /// its predicate holds or throws.
    /// </summary>
    public interface IPromiseTimer
    {
        IPromise WaitFor(float seconds);
        IPromise WaitUntil(Func<TimeData, bool> predicate);
        void Update(float deltaTime);
    }

    public class PromiseTimer : IPromiseTimer
    {
        private class Wait
        {
            public Func<TimeData, bool> predicate;
            public Promise promise = new Promise();
            public TimeData time;
        }

        private readonly List<Wait> _waits = new List<Wait>();

        public IPromise WaitFor(float seconds)
        {
            return WaitUntil(t => t.elapsedTime >= seconds);
        }

        public IPromise WaitUntil(Func<TimeData, bool> predicate)
        {
            var wait = new Wait { predicate = predicate };
            _waits.Add(wait);
            return wait.promise;
        }

        /// <summary>
        /// Waits added meanwhile start on the next call; a predicate that throws rejects its wait.
        /// </summary>
        public void Update(float deltaTime)
        {
            foreach (var wait in _waits.ToArray())
            {
                wait.time.deltaTime = deltaTime;
                wait.time.elapsedTime += deltaTime;
                wait.time.elapsedUpdates++;
                Exception error = null;
                try
                {
                    if (!wait.predicate(wait.time))
                        continue;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                _waits.Remove(wait);
                if (error == null)
                    wait.promise.Resolve();
                else
                    wait.promise.Reject(error);
            }
        }
    }
}
