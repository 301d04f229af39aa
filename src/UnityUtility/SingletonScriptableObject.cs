using UnityEngine;

namespace UnityUtility
{
	/**<summary>
	 * A simple, yet effective singleton system for ScriptableObjects.
	 * </summary>
	 */
	public class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
	{
		static T instance;

		/**<summary>
		 * The name of this instance
		 * </summary>
		 */
		public static string Name
		{
			get { return typeof(T).Name; }
		}

		/// <summary>
		/// Loads the <see cref="SingletonScriptableObject<T>"/> within the project.
		/// </summary>
		public static T Instance
		{
			get
			{
				if(instance == null)
				{
					// The asset must sit in a Resources folder and be named after the type.
					// Otherwise Instance stays null and the load is retried on every access.
					instance = Resources.Load(Name) as T;
				}

				return instance;
			}
		}
	}
}
