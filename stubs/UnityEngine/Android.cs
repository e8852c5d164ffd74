// Stand-in for Unity's Android bridge and the ad SDK behind it: each call is printed with its
// arguments, and a static field is an object named after the field.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) => Print(methodName, args);
		public void CallStatic(string methodName, params object[] args) => Print(methodName, args);
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(fieldName);
		public override string ToString() => className;

		void Print(string methodName, object[] args) =>
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is bool b ? (b ? "true" : "false") : a)) + ")");
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
