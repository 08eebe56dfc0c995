namespace ParadoxNotion.Serialization.FullSerializer
{
	/// <summary>
	/// Used to specify what field serialization model fullserializer should use for a given type.
	/// </summary>
	public enum fsMemberSerialization {
		/// <summary>
		/// Opt-in, public members will be serialized. Do not serialize is used
		/// to ignore a member.
		/// </summary>
		OptIn,

		/// <summary>
		/// Opt-out, all public and private members will be serialized. Do not serialize
		/// is used to ignore a member.
		/// </summary>
		OptOut,

		/// <summary>
		/// Use the serialization model from the parent type.
		/// </summary>
		Default
	}

}
