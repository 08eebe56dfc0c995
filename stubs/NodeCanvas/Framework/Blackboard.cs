// Replacement for the NodeCanvas plug-in: Blackboard, the component that holds a graph owner's variables.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
	public class Blackboard : MonoBehaviour, IBlackboard
	{
		Dictionary<string, Variable> vars = new Dictionary<string, Variable>();

		public Dictionary<string, Variable> variables
		{
			get { return vars; }
			set { vars = value ?? new Dictionary<string, Variable>(); }
		}

		public Variable AddVariable(string varName, Type type)
		{
			object v = type != null && type.IsValueType ? Activator.CreateInstance(type) : null;
			return vars[varName] = new Variable(varName, type, v);
		}

		public Variable AddVariable(string varName, object value)
		{
			return vars[varName] = new Variable(varName, null, value);
		}

		public Variable GetVariable(string varName, Type ofType = null)
		{
			Variable v;
			if (varName == null || !vars.TryGetValue(varName, out v)) return null;
			return ofType == null || ofType.IsAssignableFrom(v.varType) ? v : null;
		}

		/// Default of T when there is no such variable.
		public T GetValue<T>(string varName)
		{
			Variable v = GetVariable(varName);
			return v != null ? v.GetValue<T>() : default(T);
		}

		/// Adds the variable when the blackboard does not have it yet (the graphs' own variables are not loaded here).
		public Variable SetValue(string varName, object value)
		{
			Variable v = GetVariable(varName);
			if (v == null) return AddVariable(varName, value);
			v.value = value;
			return v;
		}
	}
}
