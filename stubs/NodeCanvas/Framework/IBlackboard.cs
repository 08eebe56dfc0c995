// Replacement for the NodeCanvas plug-in: IBlackboard, the variables a graph and its tasks share.
using System;
using System.Collections.Generic;

namespace NodeCanvas.Framework
{
	public interface IBlackboard
	{
		string name { get; set; }
		Dictionary<string, Variable> variables { get; set; }
		Variable AddVariable(string varName, Type type);
		Variable AddVariable(string varName, object value);
		Variable GetVariable(string varName, Type ofType = null);
		T GetValue<T>(string varName);
		Variable SetValue(string varName, object value);
	}
}
