// Stand-in for the RAIN AI rig: only its working memory, a store of named items.
using System.Collections.Generic;
using UnityEngine;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		public readonly AI AI = new AI();
	}

	public class AI
	{
		public readonly WorkingMemory WorkingMemory = new WorkingMemory();
	}

	public class WorkingMemory
	{
		private readonly Dictionary<string, object> items = new Dictionary<string, object>();

		/// <summary>The item, or the type's default when it is unset.</summary>
		public T GetItem<T>(string name)
		{
			object item;
			return items.TryGetValue(name, out item) ? (T)item : default(T);
		}

		public void SetItem<T>(string name, T value)
		{
			items[name] = value;
		}
	}
}
