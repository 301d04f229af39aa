/*
 * Registers every other MonoBehaviour on this GameObject with the given or main Services under its
 * concrete type in Awake, and removes those types again on destroy.
 */
using UnityEngine;
using System.Linq;

public class AddToServices : MonoBehaviour {
	public Services services;
	Services _ser;
	Component[] _components;

	void Awake(){
		_ser = services ? services : Services.main;

		_components = GetComponents<MonoBehaviour>()
			.Where(c => c != this )
			.ToArray();

		foreach( var c in _components ){
			_ser.AddService( c, c.GetType() );
		}
	}

	void OnDestroy(){
		foreach( var c in _components ){
			_ser.RemoveService( c.GetType() );
		}
	}
}
