// Replacement for the NodeCanvas plug-in: BBParameter and BBParameter<T>, a task field that holds its own value or reads and writes a blackboard variable by name.
using System;

namespace NodeCanvas.Framework
{
	[Serializable]
	public abstract class BBParameter
	{
		/// Name of the blackboard variable to use; null means the parameter holds its own value, "" means none was chosen.
		public string name { get; set; }
		public IBlackboard bb { get; set; }
		public bool useBlackboard { get { return name != null; } }
		public Variable varRef { get { return useBlackboard && bb != null ? bb.GetVariable(name) : null; } }
		/// True when the parameter is meant to use a variable and there is none to use.
		public bool isNone { get { return name == string.Empty || (useBlackboard && varRef == null); } }
		public abstract Type varType { get; }
		public object value { get { return GetObject(); } set { SetObject(value); } }
		protected abstract object GetObject();
		protected abstract void SetObject(object value);

		public override string ToString()
		{
			if (useBlackboard) return isNone && name == string.Empty ? "NONE" : "$" + name;
			object v = GetObject();
			return v != null ? v.ToString() : "NULL";
		}
	}

	[Serializable]
	public class BBParameter<T> : BBParameter
	{
		T ownValue;

		public BBParameter() { }
		public BBParameter(T value) { ownValue = value; }

		public override Type varType { get { return typeof(T); } }

		public new T value
		{
			get
			{
				if (!useBlackboard) return ownValue;
				Variable v = varRef;
				return v != null ? v.GetValue<T>() : default(T);
			}
			set
			{
				if (!useBlackboard) { ownValue = value; return; }
				if (bb != null && name != string.Empty) bb.SetValue(name, value);
			}
		}

		protected override object GetObject() { return value; }
		protected override void SetObject(object v) { value = v is T ? (T)v : new Variable(null, typeof(T), v).GetValue<T>(); }

		public static implicit operator BBParameter<T>(T value) { return new BBParameter<T>(value); }
	}
}
