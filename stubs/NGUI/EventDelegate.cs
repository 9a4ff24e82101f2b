// Stand-in for NGUI's EventDelegate: a method of a MonoBehaviour called by reflection with bound parameters.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate {
	// A bound argument: obj's field or property named field, or obj itself when it has none.
	public class Parameter {
		Object obj;
		string member;

		public Parameter (Object obj, string field) {
			this.obj = obj;
			member = field;
		}

		public object value {
			get {
				if (obj == null || string.IsNullOrEmpty(member))
					return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = obj.GetType().GetField(member, flags);
				if (fi != null)
					return fi.GetValue(obj);
				PropertyInfo pi = obj.GetType().GetProperty(member, flags);
				if (pi != null)
					return pi.GetValue(obj, null);
				return obj;
			}
		}
	}

	public Parameter[] parameters;

	MonoBehaviour target;
	MethodInfo method;

	public EventDelegate (MonoBehaviour target, string methodName) {
		this.target = target;
		method = target.GetType().GetMethod(methodName,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		parameters = new Parameter[method == null ? 0 : method.GetParameters().Length];
	}

	// Calls the method with the parameters' values (null for an unset one), through the engine, which logs
	// what it throws; a destroyed target is skipped.
	public void Execute () {
		if (method == null || target == null)
			return;
		object[] args = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
			args[i] = parameters[i] == null ? null : parameters[i].value;
		Player.Call(target, method, args);
	}

	public static void Execute (List<EventDelegate> list) {
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
			list[i].Execute();
	}
}
