// Stand-in for Unity's sub-meshes, MeshFilter.mesh and Renderer.sharedMaterials, as CombineChildren and MeshCombineUtility use them.
using System.Linq;

namespace UnityEngine
{
	public sealed partial class Mesh
	{
		int[][] subMeshes;
		/// <summary>How many triangle lists the mesh holds; one (`triangles`) until more are set.</summary>
		public int subMeshCount
		{
			get { return subMeshes == null ? 1 : subMeshes.Length; }
			set
			{
				var old = subMeshes ?? new[] { triangles };
				subMeshes = Enumerable.Range(0, value).Select(i => i < old.Length ? old[i] : new int[0]).ToArray();
				triangles = subMeshes.SelectMany(s => s).ToArray();
			}
		}
		public int[] GetTriangles(int submesh) { return subMeshes == null ? triangles : subMeshes[submesh]; }
		/// <summary>Sets one sub-mesh's triangles; `triangles` holds them all.</summary>
		public void SetTriangles(int[] triangles, int submesh)
		{
			if (subMeshes == null) subMeshCount = 1;
			subMeshes[submesh] = triangles;
			this.triangles = subMeshes.SelectMany(s => s).ToArray();
		}
	}

	public partial class MeshFilter
	{
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public partial class Renderer
	{
		Material[] materials;
		/// <summary>All the renderer's materials; the first is `material`.</summary>
		public Material[] sharedMaterials
		{
			get { var m = (Material[])(materials ?? new Material[1]).Clone(); if (m.Length > 0) m[0] = material; return m; }
			set { materials = value; if (value.Length > 0) material = value[0]; }
		}
	}
}
