// Replacement for the NodeCanvas plug-in: Variable, a named value held by a blackboard.
using System;

namespace NodeCanvas.Framework
{
	public class Variable
	{
		public string name { get; set; }
		public Type varType { get; private set; }
		public object value { get; set; }

		public Variable(string name, Type varType, object value)
		{
			this.name = name;
			this.varType = varType ?? (value != null ? value.GetType() : typeof(object));
			this.value = value;
		}

		/// Converts the stored value to T (number to number, number or name to enum), default when it can't.
		public T GetValue<T>()
		{
			object v = value;
			if (v is T) return (T)v;
			if (v == null) return default(T);
			Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			try
			{
				if (t.IsEnum) return (T)(v is string ? Enum.Parse(t, (string)v) : Enum.ToObject(t, v));
				if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return (T)Convert.ChangeType(v, t);
			}
			catch (Exception) { }
			return default(T);
		}

		public override string ToString() { return name; }
	}
}
