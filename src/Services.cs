/*
 * Registry that maps a type to one service object, so components can find shared systems through a
 * tagged main instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Services : MonoBehaviour
{
	private Dictionary<Type, object> _dict = new Dictionary<Type, object>();
	
	public static Services main
	{
		get
		{
			// Searches by tag on each access; it needs a tagged object with a Services component
			// in the scene.
			return GameObject.FindWithTag("MainServices").GetComponent<Services>();
		}
	}
	
	public IEnumerable<object> services
	{
		get
		{
			return _dict.Values.Cast<object>();
		}
	}
	
	public T GetService<T>() where T : class
	{
		return (T)GetService(typeof(T));
	}
	
	public object GetService(Type type)
	{
		object found;
		// A missing service is logged as an error and yields null rather than throwing.
		if (_dict.TryGetValue(type, out found))
		{
			return found;
		}
		else
		{
			Debug.LogError(String.Format("Service of type `{0}' not found.", type), this);
			return null;
		}
	}
	
	public void AddService(object service)
	{
		// Registers under the runtime type, so a lookup by a base type or interface needs the
		// two-argument overload.
		AddService(service, service.GetType());
	}
	
	public void AddService(object service, Type type)
	{
		// Dictionary.Add throws when the type is already registered.
		_dict.Add(type, service);
	}
	
	public void RemoveService(Type type)
	{
		_dict.Remove(type);
	}
}
