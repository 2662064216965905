// Stand-in for Unity's Renderer, MeshRenderer and Material, written for this project from their callers; plain, does
// the work the scripts rely on. Nothing is drawn: a material keeps its named colours and main texture.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();

		// A colour never set reads as white.
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		internal Material Copy()
		{
			Material m = (Material)MemberwiseClone();
			m.colors = new Dictionary<string, Color>(colors);
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material mat;

		// Each renderer has its own material; one is made when none was given.
		internal override void HostCloned(Component original)
		{
			Material m = ((Renderer)original).mat;
			mat = m == null ? null : m.Copy();
		}

		public Material material
		{
			get
			{
				if (mat == null) mat = new Material();
				return mat;
			}
			set { mat = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
