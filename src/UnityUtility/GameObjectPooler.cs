/*
 * Reuses prefab instances through a first-in, first-out queue. Awake pre-fills the queue, getters
 * dequeue and make a new instance when it is empty, and returned objects are parented under the
 * pooler and queued again. The serialized flags can deactivate objects when they are stored and
 * activate them when they are handed out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityUtility
{
	public class GameObjectPooler : MonoBehaviour
	{
		[SerializeField]
		GameObject prefab;

		[SerializeField]
		int initialInstantiateAmount;

		[SerializeField]
		bool setInactiveOnReturn;

		[SerializeField]
		bool setActiveOnGet;

		/// <summary>
		/// Created in Awake, so the pool cannot be used before then.
		/// </summary>
		Queue<GameObject> pool;

		void Awake()
		{
			pool = new Queue<GameObject>();
			for(var i =0; i < initialInstantiateAmount; i++)
				GenerateNewObject();
		}

		public T GetPooledObjectAs<T>() where T : Component
		{
			// Returns null if the pooled object has no T component.
			return GetPooledObject().GetComponent<T>();
		}

		public GameObject GetPooledObject()
		{
			var obj = GetObjectFromPool();
			if(setActiveOnGet)
				obj.SetActive (true);

			return obj;
		}

		public void ReturnObjectToPool(Component obj)
		{
			PlaceObjectIntoPool(obj.gameObject);
		}

		GameObject GetObjectFromPool()
		{
			// An empty pool grows by one, and that new object is dequeued right away.
			if(pool.Count <= 0)
				GenerateNewObject();

			return pool.Dequeue();
		}

		void GenerateNewObject()
		{
			// New instances also pass through PlaceObjectIntoPool, so they start inactive when
			// setInactiveOnReturn is set.
			var obj = InstantiateUtilities.Instantiate<GameObject>(prefab);
			PlaceObjectIntoPool(obj);
		}

		void PlaceObjectIntoPool(GameObject obj)
		{
			if(setInactiveOnReturn)
				obj.SetActive(false);

			pool.Enqueue(obj);
			obj.transform.parent = transform;
		}
	}
}
