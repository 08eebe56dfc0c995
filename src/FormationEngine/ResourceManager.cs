// The shaders that the job cells' textures draw with, found once by name (JobMaker).
using System.Collections.Generic;
using UnityEngine;

namespace FormationEngine
{
	public static class ResourceManager
	{
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>The shader of that name, found on the first call and kept.</summary>
		public static Shader CacheShader(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader))
			{
				shader = Shader.Find(name);
				shaders[name] = shader;
			}
			return shader;
		}
	}
}
