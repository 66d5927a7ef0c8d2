// Stand-in for Unity's AndroidJavaClass (there is no Android device here): each Java call is
// printed with its arguments.
using System;
using System.Linq;

namespace UnityEngine {
	public class AndroidJavaClass {
		private readonly string className;

		public AndroidJavaClass(string className) {
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args) {
			// Prints the call instead of calling Java, unlike Unity.
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args.Select(arg => "\"" + arg + "\"")) + ")");
		}
	}
}
