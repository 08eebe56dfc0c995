// Stands in for Easy Save 2's ES2Settings: where and under which tag a value goes; encryption and optimisation are accepted and ignored.
public class ES2Settings
{
	public enum SaveLocation { File, External }

	public enum OptimizeMode { None, Regular }

	public ES2Settings() { }

	public ES2Settings(string path)
	{
		filenameData = path;
	}

	public string filenameData;
	public string tag;
	public bool encrypt;
	public string encryptionPassword;
	public SaveLocation saveLocation;
	public OptimizeMode optimizeMode;
}
