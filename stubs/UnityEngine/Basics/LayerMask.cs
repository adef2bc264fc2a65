// Stand-in for Unity's engine (UnityEngine.LayerMask): layer names from a fixed table (Unity's built-ins plus the game's "Enemy").
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "Enemy", 8 },
		};

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
		}

	}
}
