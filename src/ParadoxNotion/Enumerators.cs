/*
 * Small option enums shared across the framework: arithmetic operations, comparisons, collision,
 * trigger and mouse event kinds, mouse buttons, press types and play direction.
 */
namespace ParadoxNotion
{
		public enum OperationMethod{Set, Add, Subtract, Multiply, Divide}
		public enum CompareMethod{EqualTo, GreaterThan, LessThan}
		public enum CollisionTypes{CollisionEnter, CollisionExit, CollisionStay}
		public enum TriggerTypes{TriggerEnter, TriggerExit, TriggerStay}
		public enum MouseInteractionTypes{MouseEnter, MouseExit, MouseOver}
		public enum MouseClickEvent{MouseDown, MouseUp}
		public enum ButtonKeys{Left, Right, Middle}
		public enum PressTypes{Down, Up, Pressed}
		public enum PlayDirections{Forward, Backward, Toggle}
		/// <summary>
		/// Failure is 0 and Success is 1, the same values as the first two members of Status.
		/// </summary>
		public enum CompactStatus {Failure, Success} //for compact nodes and variables
}
