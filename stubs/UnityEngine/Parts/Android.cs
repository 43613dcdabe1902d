// Stand-in for the Unity engine (UnityEngine.AndroidJavaObject, AndroidJavaClass): a plain stand-in for the device.
// No Java runs: calls do nothing and return default values, except that asking for a Java object gives back
// another stand-in object. Every call is written to AndroidJavaObject.CallLog ("Class.method(args)").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> CallLog = new List<string>();
		static AndroidJavaObject() { Host.Resetting += CallLog.Clear; }
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className) => Log("<init>", args);
		private protected AndroidJavaObject(string className) => this.className = className;
		public override string ToString() => className;

		void Log(string member, object[] args) => CallLog.Add(className + "." + member + "(" + string.Join(", ", args ?? new object[0]) + ")");
		T Result<T>(string member, object[] args)
		{
			Log(member, args);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaClass(className + "." + member) : default;
		}

		public void Call(string methodName, params object[] args) => Log(methodName, args);
		public T Call<T>(string methodName, params object[] args) => Result<T>(methodName, args);
		public void CallStatic(string methodName, params object[] args) => Log(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Result<T>(methodName, args);
		public T Get<T>(string fieldName) => Result<T>(fieldName, null);
		public T GetStatic<T>(string fieldName) => Result<T>(fieldName, null);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
