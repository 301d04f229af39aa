/*
 * Saves on quit, on pause and after every frame: it finds the changed IData services, saves each
 * distinct JSONFile once even when several share it, then clears their flags.
 */
using System.Linq;
using UnityEngine;

public class Autosave : MonoBehaviour
{
	public Services services;

	private void OnApplicationQuit()
	{
		SaveChanges();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			SaveChanges();
		}
	}

	private void LateUpdate()
	{
		SaveChanges();
	}

	private void SaveChanges()
	{
		var items = services.services.OfType<IData>().Where(d => d.changed).ToArray();

		foreach (var json in items.Select(d => d.json).Distinct())
		{
			json.Save();
		}

		foreach (var data in items)
		{
			data.MarkAsUnchanged();
		}
	}
}
