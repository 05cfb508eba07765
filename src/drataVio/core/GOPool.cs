using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace drataVio.core
{
	/// <summary>
	/// Reuses instances of a prefab: between Mark and Trim, AddTo hands out the next one, and Trim
	/// hides those not handed out since Mark. Enumerates the ones in use.
	/// </summary>
	public class GOPool<T> : IEnumerable<T> where T : Component
	{
		private readonly T _prefab;
		private readonly List<T> _instances = new List<T>();
		private int _used;

		public GOPool(T prefab)
		{
			_prefab = prefab;
		}

		public void Mark()
		{
			_used = 0;
		}

		public T AddTo(GameObject container)
		{
			if (_used == _instances.Count)
				_instances.Add(container.AddInstance(_prefab));

			T instance = _instances[_used++];
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Trim()
		{
			for (int i = _used; i < _instances.Count; i++)
				_instances[i].gameObject.SetActive(false);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _instances.Take(_used).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public static class GOPool
	{
		public static GOPool<T> Create<T>(T prefab) where T : Component
		{
			return new GOPool<T>(prefab);
		}
	}
}
