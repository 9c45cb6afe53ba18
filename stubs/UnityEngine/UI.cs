// Stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.EventSystems): graphics hold their
// data, and mesh effects work on a plain vertex list.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		internal int dirtied;
		/// <summary>
		/// Only counts the calls, where Unity marks the graphic for a mesh rebuild.
		/// </summary>
		public void SetVerticesDirty() { dirtied++; }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1f;

		/// <summary>Clamped to [0, 1].</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public Graphic graphic { get { return GetComponent<Graphic>(); } }
		public bool IsActive() { return isActiveAndEnabled; }
		public abstract void ModifyMesh(VertexHelper vh);
		public virtual void ModifyMesh(Mesh mesh) { }
	}

	/// <summary>A plain list of vertices, three to a triangle.</summary>
	public class VertexHelper : IDisposable
	{
		List<UIVertex> verts = new List<UIVertex>();

		public VertexHelper() { }

		public VertexHelper(Mesh m)
		{
			verts.AddRange(m.vertices.Select(v => new UIVertex { position = v }));
		}

		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			stream.AddRange(verts);
		}

		public void AddUIVertexTriangleStream(List<UIVertex> stream) { verts.AddRange(stream); }

		/// <summary>
		/// Writes positions only, while Unity's FillMesh also sets colours, UVs and triangles.
		/// </summary>
		public void FillMesh(Mesh mesh) { mesh.vertices = verts.Select(v => v.position).ToArray(); }

		public void Clear() { verts.Clear(); }

		public void Dispose() { verts = null; }
	}
}
