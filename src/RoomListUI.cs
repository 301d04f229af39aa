/*
 * Builds one room per group, stacks the rooms vertically under sticky headers, and sizes the
 * backdrop to fit. Later steps depend on earlier ones: layout reads room backdrop heights, while
 * headers and the backdrop read room positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class RoomListUI : MonoBehaviour
{
	const float headerHeight = 40.0f;

	[Header ("Room")]
	public RoomUI roomPrefab;
	public Transform roomsParent;
	public float baseY;

	[Header ("Header")]
	public RoomHeader headerPrefab;
	public ScrollableHeaders headers;

	[Header ("Backdrop")]
	public UIWidget backdrop;
	public int backdropBaseHeight;

	RoomUI[] _rooms;

	public RoomUI[] rooms {
		get {
			return _rooms;
		}
	}

	IEnumerator Start ()
	{
		_rooms = CreateRooms ();
		// Waits one frame so the new rooms can run their own startup before groups are assigned
		// and the layout is computed.
		yield return null;
		SetPeoplesToRooms ();
		RepositionRooms ();
		CreateHeaders ();
		ResizeBackdrop ();
	}

	RoomUI[] CreateRooms ()
	{
		Peoples peoples = Services.main.GetService<Peoples> ();
		List<RoomUI> rooms = new List<RoomUI> ();
		for (int i = 0; i < peoples.all.Length; i++) {
			RoomUI room = (RoomUI)MonoBehaviour.Instantiate (roomPrefab);
			room.transform.SetParent (roomsParent, false);
			rooms.Add (room);
		}
		return rooms.ToArray ();
	}

	void SetPeoplesToRooms ()
	{
		Peoples peoples = Services.main.GetService<Peoples> ();
		for (int i = 0; i < peoples.all.Length; i++) {
			_rooms [i].people = peoples.all [i];
		}
	}

	void RepositionRooms ()
	{
		// Each room leaves a header slot above it: with baseY 0 the first room is at -40, and with
		// a 300-high backdrop the next is at -40-40-300 = -380.
		Vector3 position = new Vector3 (0.0f, baseY - headerHeight, 0.0f);
		for (int i = 0; i < _rooms.Length; i++) {
			RoomUI room = _rooms [i];
			room.transform.localPosition = position;
			position.y -= headerHeight;
			position.y -= room.backdrop.height;
		}
	}

	void CreateHeaders ()
	{
		List<Transform> headers = new List<Transform> ();
		foreach (var room in _rooms) {
			RoomHeader header = (RoomHeader)MonoBehaviour.Instantiate (headerPrefab);
			header.people = room.people;
			header.transform.SetParent (this.headers.transform, false);
			// The header goes into the slot one header height above its room, so the second room's
			// header sits at -340 in that example.
			header.transform.localPosition = room.transform.localPosition + Vector3.up * headerHeight;
			headers.Add (header.transform);
		}
		this.headers.headers = headers.ToArray ();

		this.headers.ApplyChanges ();
	}

	void ResizeBackdrop ()
	{
		RoomUI lastRoom = _rooms.Last ();
		// The backdrop grows with the last room's depth plus 1.7 times its height; Last throws if
		// there are no rooms.
		backdrop.height = backdropBaseHeight + Mathf.RoundToInt (-lastRoom.transform.localPosition.y + lastRoom.backdrop.height * 1.7f);
	}
}
