using System;
using System.Collections.Generic;

namespace Menu
{
	/// <summary>
	/// A value that tells its listeners when it changes; Notice sends the current value again.
	/// </summary>
	public class NotificationObject<T>
	{
		public Action<T> action;

		T value;

		public NotificationObject() {}

		public NotificationObject(T value)
		{
			this.value = value;
		}

		/// <summary>
		/// Setting the value it already holds notifies nobody.
		/// </summary>
		public T Value
		{
			get { return value; }
			set
			{
				if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
				this.value = value;
				Notice();
			}
		}

		public void Notice()
		{
			if (action != null) action(value);
		}

		public static implicit operator T(NotificationObject<T> obj)
		{
			return obj.value;
		}

		public override string ToString()
		{
			return value == null ? string.Empty : value.ToString();
		}
	}
}
