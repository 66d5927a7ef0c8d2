// The start program: it does the host's part that Unity does for the Native Toolbox scripts.
// It plays the platform named by its first argument, gives a GameObject a NativeToolboxAgent as a
// scene does, prints every event the agent raises, and reads commands, one a line:
//   Kit.Method arg1 arg2 ...   calls that method of NativeToolboxIOS's kit ("quoted text" is one argument, null is null)
//   send act_onXxx message     delivers a device message to the agent, as UnitySendMessage does
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		RuntimePlatform platform;
		// With no argument the default always parses, so args[0] exists whenever this fails.
		if (!Enum.TryParse(args.Length > 0 ? args[0] : "IPhonePlayer", out platform)) {
			Console.Error.WriteLine("unknown platform: " + args[0]);
			return 1;
		}
		Application.platform = platform;

		// The agent's Awake renames its object to NativeToolboxAgent, the name the send command
		// addresses.
		new GameObject("Agent").AddComponent<NativeToolboxAgent>();
		foreach (EventInfo agentEvent in typeof(NativeToolboxAgent).GetEvents(BindingFlags.Public | BindingFlags.Static)) {
			agentEvent.AddEventHandler(null, Printer(agentEvent));
		}

		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line.Trim());
			} catch (Exception e) {
				// Invoke wraps what a kit method throws in a TargetInvocationException, so the
				// inner exception carries the kit's own message. A failing line never ends the
				// loop.
				Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
		return 0;
	}

	private static void Run(string line) {
		if (line == "") {
			return;
		}
		if (line.StartsWith("send ")) {
			// Only the first space splits: "send act_onFailedToSendSms No service" delivers "No
			// service". With no message, "" is delivered.
			string[] message = line.Substring("send ".Length).Trim().Split(' ', 2);
			UnityPlayer.UnitySendMessage("NativeToolboxAgent", message[0], message.Length > 1 ? message[1] : "");
			return;
		}

		// Quoted text keeps its spaces and may be empty. Only a bare null becomes null, so "null"
		// in quotes stays text.
		string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(word => word.Groups[1].Success ? word.Groups[1].Value
			: word.Value == "null" ? null : word.Value).ToArray();
		string[] name = words[0].Split('.');
		Type kit = name.Length == 2 ? typeof(NativeToolboxIOS).GetNestedType(name[0]) : null;
		MethodInfo method = kit == null ? null : kit.GetMethod(name[1], BindingFlags.Public | BindingFlags.Static);
		if (method == null) {
			throw new ArgumentException("unknown kit or method " + words[0]);
		}

		ParameterInfo[] parameters = method.GetParameters();
		int given = words.Length - 1;
		// Trailing optional parameters may be left out. More words than parameters, or fewer than
		// the required ones, are refused.
		if (given > parameters.Length || given < parameters.Count(parameter => !parameter.IsOptional)) {
			throw new ArgumentException(words[0] + " takes " + string.Join(", ", parameters.Select(parameter => parameter.ParameterType.Name
				+ " " + parameter.Name + (parameter.IsOptional ? " (optional)" : ""))));
		}
		// Left-out parameters take their defaults. The invariant culture makes "0.5" parse the
		// same in every locale.
		object[] values = parameters.Select((parameter, i) => i >= given ? parameter.DefaultValue : words[i + 1] == null ? null
			: Convert.ChangeType(words[i + 1], parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray();

		object result = method.Invoke(null, values);
		if (method.ReturnType != typeof(void)) {
			Console.WriteLine(Describe(result));
		}
	}

	// A handler of the event's own type that prints the event's name and arguments.
	private static Delegate Printer(EventInfo agentEvent) {
		// AddEventHandler needs a delegate of the event's exact type, so one is compiled per
		// event. Convert boxes value-type arguments.
		ParameterExpression[] parameters = agentEvent.EventHandlerType.GetMethod("Invoke").GetParameters()
			.Select(parameter => Expression.Parameter(parameter.ParameterType, parameter.Name)).ToArray();
		Expression print = Expression.Call(typeof(Program).GetMethod(nameof(PrintEvent), BindingFlags.NonPublic | BindingFlags.Static),
			Expression.Constant(agentEvent.Name),
			Expression.NewArrayInit(typeof(object), parameters.Select(parameter => Expression.Convert(parameter, typeof(object)))));
		return Expression.Lambda(agentEvent.EventHandlerType, print, parameters).Compile();
	}

	private static void PrintEvent(string name, object[] values) {
		Console.WriteLine("event " + name + "(" + string.Join(", ", values.Select(Describe)) + ")");
	}

	// Text quoted, null as null, numbers as they are, an AudioFileInfo or VideoFileInfo by its fields.
	private static string Describe(object value) {
		if (value == null) {
			return "null";
		}
		if (value is string) {
			return "\"" + value + "\"";
		}
		if (value.GetType().IsPrimitive || value.GetType().IsEnum) {
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		return "{" + string.Join(", ", value.GetType().GetFields().Select(field => field.Name + "=" + Describe(field.GetValue(value)))) + "}";
	}
}
