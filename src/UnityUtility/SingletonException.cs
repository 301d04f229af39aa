/*
 * A plain Exception subclass whose three constructors pass message and inner exception on to the
 * base.
 */
using System;

namespace UnityUtility
{
	public class SingletonException : Exception
	{
		public SingletonException() 
		{}

		public SingletonException(string message) : base (message)
		{}

		public SingletonException(string message, Exception innerException) : base(message, innerException)
		{}
	}
}
