/// <summary>
/// How Prefab.CloneAsChildren places the clone under its parent.
/// </summary>
public enum CloneMode
{
	/// <summary>
	/// The clone keeps its local position, rotation and scale under the parent and takes the
	/// parent's layer.
	/// </summary>
	FollowParent,
}
