// Stand-in for the device's Java side (UnityEngine.AndroidJavaClass/AndroidJavaObject): each call
// prints `[android] name(args)` and answers the default (null); nothing calls back by itself.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args) { World.Print("[android] " + methodName + "(" + string.Join(", ", args) + ")"); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(ReturnType);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject() : default(FieldType);
		}
	}
}
