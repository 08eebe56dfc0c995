using UnityEngine;

namespace Menu
{
	/// <summary>
	/// シナリオデータの種類
	/// </summary>
	public enum ScenarioType
	{
		/// <summary>
		/// None is 0, the value of an unset field.
		/// </summary>
		None,
		Prologue,
		Epilogue,
	}
}
