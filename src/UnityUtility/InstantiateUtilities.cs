/*
 * Typed wrappers around Object.Instantiate that cast the clone to T, plus a helper that clones a
 * prefab under a parent.
 */
using UnityEngine;

namespace UnityUtility
{
	public static class InstantiateUtilities
	{
	    public static T Instantiate<T> (UnityEngine.Object original) where T : UnityEngine.Object
	    {
	        // The cast throws if the clone is not a T.
	        return (T)UnityEngine.Object.Instantiate(original);
	    }

	    public static T Instantiate<T> (UnityEngine.Object original, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
	    {
	        return (T)UnityEngine.Object.Instantiate(original, position, rotation);
	    }

		public static GameObject InstantiateInside(GameObject prefab, Transform parent)
		{
			var instantiated = UnityEngine.Object.Instantiate(prefab) as GameObject;
			var transform = instantiated.transform;
			// Setting parent keeps the world pose, so Reset is needed afterwards to place the
			// clone at the parent's origin with no rotation and unit scale.
			transform.parent = parent;
			transform.Reset();
			return instantiated;
		}
	}
}
