using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// バッテリー情報を取得
	/// </summary>
	public class Battery
	{
		private static AndroidJavaObject javaObject;

		private static AndroidJavaObject JavaObject
		{
			get
			{
				if (javaObject == null)
				{
					// The Java object is created on first use and then reused; this only works on
					// Android, where the plugin class exists.
					javaObject =
						new AndroidJavaObject("codes.grimoire.nativeplugin.GetBattery");
				}
				return javaObject;
			}
		}

		/// <summary>
		/// バッテリーレベルを返す
		/// 0 - 1 の間で返す
		/// </summary>
		public static float Level
		{
			get
			{
				var level = JavaObject.CallStatic<int>("BatteryLevel");
				var max = JavaObject.CallStatic<int>("BatteryMax");
				// The level is divided by the maximum to give a fraction, so level 45 of max 100
				// gives 0.45; a max of 0 gives infinity or NaN.
				return (float)level / max;
			}
		}

		/// <summary>
		/// バッテリーの充電状態を返す
		/// 0: charging, 1: full charge, 2: discharging, 3: not charging
		/// </summary>
		public static int State
		{
			get
			{
				return JavaObject.CallStatic<int>("BatteryState");
			}
		}
	}
}
