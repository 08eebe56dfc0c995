// Stands in for the Android permission plug-in's AndroidPermission: permission names, spelled as Android's constants.
public enum AndroidPermission
{
	WRITE_EXTERNAL_STORAGE,
}
