/// <summary>
/// Unity component that destroys only itself, not its GameObject, once Awake runs.
/// </summary>
public class CrittercismInit : UnityEngine.MonoBehaviour
{
	private const string CrittercismAppID = "YOUR_CRITTERCISM_APP_ID";

	public CrittercismInit()
	{
	}

	private void Awake()
	{
		UnityEngine.Object.Destroy(this);
	}
}
