// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): the typed parameters BBFloat, BBInt, BBBool and BBString.
namespace LegacyNodeCanvas.Variables
{
	public class BBFloat : NodeCanvas.Framework.BBParameter<float> { }
	public class BBInt : NodeCanvas.Framework.BBParameter<int> { }
	public class BBBool : NodeCanvas.Framework.BBParameter<bool> { }
	public class BBString : NodeCanvas.Framework.BBParameter<string> { }
}
