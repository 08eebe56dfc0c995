namespace NodeCanvas{

	///Status identifier. Failure, Success, Running, Resting and Error.
	public enum Status {Failure, Success, Running, Resting, Error}
}
