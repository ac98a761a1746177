// Stand-in for the Unity engine (UnityEngine): a set of layers as bits, with the layer names given by EngineHost.LayerNames.
namespace UnityEngine
{
	public struct LayerMask
	{
		private int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask layerMask)
		{
			return layerMask.mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask layerMask = new LayerMask();
			layerMask.mask = intVal;
			return layerMask;
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			string[] names = EngineHost.LayerNames;
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] == layerName)
					return i;
			}
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int result = 0;
			foreach (string layerName in layerNames)
			{
				int layer = NameToLayer(layerName);
				if (layer != -1)
					result |= 1 << layer;
			}
			return result;
		}
	}
}
