// Stand-in for the Unity engine (UnityEngine): plain data holders for Material and MaterialPropertyBlock.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture { get; set; } = new Texture2D();
	}

	public class MaterialPropertyBlock
	{
		/// <summary>
		/// Holds textures only; Unity's block also holds floats, colors, vectors, matrices.
		/// </summary>
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string name, Texture value)
		{
			textures[name] = value;
		}

		public Texture GetTexture(string name)
		{
			Texture value;
			textures.TryGetValue(name, out value);
			return value;
		}

		public void Clear()
		{
			textures.Clear();
		}

		internal void CopyFrom(MaterialPropertyBlock other)
		{
			foreach (KeyValuePair<string, Texture> pair in other.textures)
			{
				textures[pair.Key] = pair.Value;
			}
		}
	}
}
