// Stand-in for Unity's meshes and their rendering: Mesh, MeshFilter, MeshRenderer, Shader, the Material members they use, MeshCollider's mesh, CapsuleCollider's axis and Transform.worldToLocalMatrix; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class Mesh : Object
	{
		Vector3[] vertexList = new Vector3[0];
		int[] triangleList = new int[0];
		/// <summary>A copy of the vertices, as the engine hands out; set takes a copy too.</summary>
		public Vector3[] vertices { get { return (Vector3[])vertexList.Clone(); } set { vertexList = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])triangleList.Clone(); } set { triangleList = (int[])value.Clone(); } }
		/// <summary>The box around the vertices, in the mesh's own space.</summary>
		public Bounds bounds
		{
			get
			{
				if (vertexList.Length == 0) return new Bounds();
				var b = new Bounds(vertexList[0], Vector3.zero);
				foreach (var v in vertexList) b.Encapsulate(v);
				return b;
			}
		}
	}

	public partial class MeshFilter : Component { public Mesh sharedMesh; }
	public partial class MeshRenderer : Renderer { public bool castShadows = true, receiveShadows = true; }

	public sealed partial class Shader : Object
	{
		/// <summary>No shader is compiled here: any name is found, as a plain shader of that name.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public partial class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>A material with a shader made from ShaderLab source, named as the source names it.</summary>
		public Material(string contents) { shader = new Shader { name = contents.Split('"')[1] }; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; if (propertyName == "_Color") this.color = color; }
	}

	public partial class MeshCollider
	{
		public Mesh sharedMesh;
		internal override Vector3 LocalCenter { get { return sharedMesh == null ? Vector3.zero : sharedMesh.bounds.center; } }
		internal override Vector3 LocalSize { get { return sharedMesh == null ? Vector3.zero : sharedMesh.bounds.size; } }
	}

	public partial class CapsuleCollider
	{
		/// <summary>The axis the height runs along: 0 x, 1 y, 2 z.</summary>
		public int direction = 1;
	}

	public partial class Transform
	{
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
	}
}
