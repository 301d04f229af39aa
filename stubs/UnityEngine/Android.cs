// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject, a phone whose calls are logged and whose few device facts are answered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Java calls never leave the process. Constructors and calls are logged through Debug.Log.
	/// Answer maps a few class.method names to canned objects, and DisplayMetrics is filled from
	/// Screen.
	/// </summary>
	public class AndroidJavaObject
	{
		internal const string PackageName = "com.example.game";
		readonly string cls;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) : this(className) { Log("new " + className, args); }
		internal AndroidJavaObject(string className) { cls = className; }

		static void Log(string what, object[] args)
		{
			Debug.Log("AndroidJava: " + what + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).cls : a)) + ")");
		}

		// The device's answers; anything else is default(T).
		object Answer(string method, object[] args)
		{
			switch (cls + "." + method)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
				case "android.app.Activity.getPackageName": return PackageName;
				case "android.app.Activity.getResources": return new AndroidJavaObject("android.content.res.Resources");
				case "android.app.Activity.getWindowManager": return new AndroidJavaObject("android.view.WindowManager");
				case "android.view.WindowManager.getDefaultDisplay": return new AndroidJavaObject("android.view.Display");
				case "android.content.res.Resources.getDisplayMetrics": var m = new AndroidJavaObject("android.util.DisplayMetrics"); m.Fill(); return m;
				case "android.content.res.Resources.getConfiguration":
					var c = new AndroidJavaObject("android.content.res.Configuration");
					c.fields["screenLayout"] = 2;
					return c;
				case "android.view.Display.getMetrics": ((AndroidJavaObject)args[0]).Fill(); return null;
			}
			// Unity, by contrast, throws an AndroidJavaException when the named Java method does
			// not exist.
			return null;
		}

		void Fill()
		{
			fields["density"] = Screen.dpi / 160f;
			fields["densityDpi"] = (int)Screen.dpi;
			fields["xdpi"] = fields["ydpi"] = Screen.dpi;
			fields["widthPixels"] = Screen.width;
			fields["heightPixels"] = Screen.height;
		}

		static T As<T>(object v) { return v is T ? (T)v : v == null ? default(T) : (T)Convert.ChangeType(v, typeof(T)); }

		public void Call(string methodName, params object[] args) { Log(cls + "." + methodName, args); Answer(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Log(cls + "." + methodName, args); return As<T>(Answer(methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T Get<T>(string fieldName) { object v; fields.TryGetValue(fieldName, out v); return As<T>(v); }
		public T GetStatic<T>(string fieldName)
		{
			Log(cls + "." + fieldName, null);
			object v;
			return fields.TryGetValue(fieldName, out v) ? As<T>(v) : As<T>(Answer(fieldName, null));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
