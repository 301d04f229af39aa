/*
 * Keeps its object alive across scene loads from the moment it wakes.
 */
using UnityEngine;

namespace UnityUtility
{
	public class DontDestroyOnLoadObject : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(this);
		}
	}
}
