// Replacement for the ParadoxNotion plug-in: OperationTools, comparisons named by CompareMethod.
namespace ParadoxNotion
{
	public static class OperationTools
	{
		public static string GetCompareString(CompareMethod cm)
		{
			return cm == CompareMethod.EqualTo ? " == " : cm == CompareMethod.GreaterThan ? " > " : " < ";
		}

		public static bool Compare(int a, int b, CompareMethod cm)
		{
			return cm == CompareMethod.EqualTo ? a == b : cm == CompareMethod.GreaterThan ? a > b : a < b;
		}
	}
}
