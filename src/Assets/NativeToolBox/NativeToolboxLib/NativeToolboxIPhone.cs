/*
 * Declares a helper contract: create a native instance from a class and method name, then call
 * methods on it, with or without a typed result.
 */
using UnityEngine;

public interface INativeToolboxNativeHelper {
	void CreateInstance(string className, string instanceMethod);
	void Call(string methodName, params object[] args);
	void Call(string methodName, string signature, object arg);
	ReturnType Call<ReturnType>(string methodName, params object[] args);
}
