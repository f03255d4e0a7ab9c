// Stand-in for the object pool that ObjectPoolExtensions names: a small working replacement
// written from its callers. Pooled instances are kept inactive for reuse.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions {
	private static Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>>();
	private static Dictionary<Component, Component> prefabOf = new Dictionary<Component, Component>();

	public static void CreatePool<T> (this T prefab) where T : Component {
		if(!pools.ContainsKey(prefab)) pools[prefab] = new List<Component>();
	}

	// The position is set before the instance becomes active, so that OnEnable sees it.
	public static T Spawn<T> (this T prefab, Vector3 position) where T : Component {
		List<Component> pool;
		if(!pools.TryGetValue(prefab, out pool) || pool.Count == 0){
			T made = Object.Instantiate(prefab.gameObject, position).GetComponent<T>();
			if(pool != null) prefabOf[made] = prefab;
			return made;
		}
		T obj = (T)pool[pool.Count - 1];
		pool.RemoveAt(pool.Count - 1);
		obj.transform.position = position;
		obj.gameObject.SetActive(true);
		return obj;
	}

	public static void Recycle<T> (this T obj) where T : Component {
		Component prefab;
		if(!prefabOf.TryGetValue(obj, out prefab)){
			Object.Destroy(obj.gameObject);
		}else if(!pools[prefab].Contains(obj)){
			pools[prefab].Add(obj);
			obj.gameObject.SetActive(false);
		}
	}
}
