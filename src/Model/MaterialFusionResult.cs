/*
 * Serializable ApiResponse subclass holding a single resulting UserMaterial.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialFusionResult : ApiResponse
	{
		public UserMaterial user_material;
	}
}
