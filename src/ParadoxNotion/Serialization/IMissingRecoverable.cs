namespace ParadoxNotion.Serialization{

	///Implement this on a type that stands in for a type that could not be resolved on deserialization, so that it can be recovered later.
	public interface IMissingRecoverable{
		///The name of the type that could not be resolved.
		string missingType{ get; set; }
		///The serialized state kept for recovery.
		string recoveryState{ get; set; }
	}
}
