using UnityEngine;

namespace UnityUtility
{
	/// <summary>
	/// The one active instance of T in the scene: found, or else created on a new GameObject named
	/// after T. Finding more than one throws.
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T SharedInstance
		{
			get
			{
				// Unity's == also treats a destroyed instance as null, so it is looked up again.
				if (instance == null)
					instance = FindOrCreateInstance();
				return instance;
			}
		}

		protected static T FindOrCreateInstance()
		{
			var found = FindObjectsOfType(typeof(T));
			if (found.Length > 1)
				throw new SingletonException("More than one instance of " + typeof(T).Name + " found.");
			if (found.Length == 1)
				return instance = (T)found[0];

			return instance = new GameObject(typeof(T).Name).AddComponent<T>();
		}
	}
}
