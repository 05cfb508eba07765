using UnityEngine;
using drataVio.core;

namespace prefabs
{
    /// <summary>
    /// A list that shows one entry per item, reusing the entries of earlier data.
    /// </summary>
    public class InfiniteScroller<T> : MonoBehaviour
    {
        public abstract class Entry : MonoBehaviour
        {
            public abstract void SetData(T data);
        }

        public Entry entryPrefab;
        public GameObject container;

        private GOPool<Entry> _entries;

        /// <summary>
        /// The list has no scroll position of its own here, so there is nothing to reset.
        /// </summary>
        public void SetData(T[] data, bool resetPosition)
        {
            if (_entries == null)
                _entries = GOPool.Create(entryPrefab);

            _entries.Mark();
            foreach (T item in data)
                _entries.AddTo(container).SetData(item);
            _entries.Trim();
        }
    }
}
