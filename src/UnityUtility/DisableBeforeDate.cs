using System;
using UnityEngine;

namespace UnityUtility
{
	/// <summary>
	/// Keeps its GameObject inactive until the configured day. The check runs in Awake unless
	/// ignoreOnAndroid is set on Android or ignoreOnIOS on iOS.
	/// </summary>
	public class DisableBeforeDate : MonoBehaviour
	{
		[SerializeField]
		bool ignoreOnAndroid;

		[SerializeField]
		bool ignoreOnIOS;

		[SerializeField]
		int enableYear;

		[SerializeField]
		int enableMonth;

		[SerializeField]
		int enableDay;

		DateTime EnableDate
		{
			// Throws while year, month or day is left at the serialized default of 0.
			get { return new DateTime(enableYear, enableMonth, enableDay); }
		}

		void Awake()
		{
			if(!(ignoreOnAndroid && Application.platform == RuntimePlatform.Android) && !(ignoreOnIOS && Application.platform == RuntimePlatform.IPhonePlayer))
				Execute();
		}

		void Execute()
		{
	        bool gameObjectActive = EnableDate <= DateTime.Today;
	        gameObject.SetActive(gameObjectActive);
		}
	}
}
