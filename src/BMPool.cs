using System.Collections.Generic;
using UnityEngine;

// Pool of prefab instances by name. A prefab comes from Resources/<name>; Abandon deactivates an
// instance (BMRecycler.Release where it has one) and keeps it for the next GetItem of that name.
public static class BMPool
{
	// Marks an instance with the pool it belongs to.
	public class Item : MonoBehaviour
	{
		public string poolName;
	}

	static readonly Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();

	public static GameObject GetItem(string name, Transform parent = null)
	{
		GameObject item = null;
		Stack<GameObject> pool;
		if (pools.TryGetValue(name, out pool))
		{
			// Pooled items under a destroyed parent (a scene change) are gone; skip them.
			while (item == null && pool.Count > 0)
				item = pool.Pop();
		}
		if (item == null)
		{
			item = Object.Instantiate(Resources.Load<GameObject>(name));
			item.name = name;
			item.AddComponent<Item>().poolName = name;
		}
		item.transform.SetParent(parent, false);
		BMRecycler recycler = item.GetComponent<BMRecycler>();
		if (recycler != null)
		{
			recycler.Reset();
			recycler.State = RECYCLE_STATE.OCCUPIED;
		}
		else
			item.SetActive(true);
		return item;
	}

	public static T GetItem<T>(string name, Transform parent = null) where T : Component
	{
		return GetItem(name, parent).GetComponent<T>();
	}

	public static void Abandon(GameObject item)
	{
		if (item == null)
			return;
		Item mark = item.GetComponent<Item>();
		if (mark == null)
		{
			Object.Destroy(item);
			return;
		}
		BMRecycler recycler = item.GetComponent<BMRecycler>();
		if (recycler != null)
		{
			recycler.Release();
			recycler.State = RECYCLE_STATE.PREPARED;
		}
		else
			item.SetActive(false);
		Stack<GameObject> pool;
		if (!pools.TryGetValue(mark.poolName, out pool))
			pools[mark.poolName] = pool = new Stack<GameObject>();
		if (!pool.Contains(item))
			pool.Push(item);
	}
}
