// Stand-in for the stock MeshCombineUtility script (Standard Assets): merges mesh instances into one mesh, each moved by its matrix.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	/// <summary>One mesh with every instance's vertices moved by its matrix and the triangles of its sub-mesh; strips come out as a plain triangle list.</summary>
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		var vertices = new List<Vector3>();
		var triangles = new List<int>();
		foreach (var combine in combines)
		{
			if (!combine.mesh) continue;
			int offset = vertices.Count;
			foreach (var v in combine.mesh.vertices) vertices.Add(combine.transform.MultiplyPoint(v));
			foreach (int t in combine.mesh.GetTriangles(combine.subMeshIndex)) triangles.Add(t + offset);
		}
		return new Mesh { name = "Combined Mesh", vertices = vertices.ToArray(), triangles = triangles.ToArray() };
	}
}
