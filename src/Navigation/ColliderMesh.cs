using System;
using System.Collections.Generic;
using UnityEngine;

namespace Navigation
{
	/// <summary>
	/// Triangles taken from a collider, a terrain or a merge of such: three indices per triangle into
	/// the vertices, and per triangle whether it is walkable and the id of the mesh it came from (-1
	/// for terrains, mesh colliders and merged chunks). The names MeshFactory uses are kept as it has
	/// them; the rasterizer's and the collector's names read the same arrays.
	/// </summary>
	[Serializable]
	class ColliderMesh
	{
		public Vector3[] R2A6A354B820EFA3C57FEC9ACE66F8431;
		public int[] RE7EADE4DB3DCF663F5A97F6284D1F421;
		public Vector2[] R7609801FC50480D19ADAB17ED6039F0C;
		public Vector2[] RF6CC9DF79483106BDCF13721DA5C95BA;
		public bool[] R9FAC74AD01BE7092329C6259BE11B23B;
		public int[] R6131EBBC9ACBC92169FE48E5FAB9A3B5;

		public ColliderMesh(Vector3[] vertices, int[] triangles, int id)
		{
			R2A6A354B820EFA3C57FEC9ACE66F8431 = vertices;
			RE7EADE4DB3DCF663F5A97F6284D1F421 = triangles;
			R7609801FC50480D19ADAB17ED6039F0C = new Vector2[vertices.Length];
			RF6CC9DF79483106BDCF13721DA5C95BA = new Vector2[vertices.Length];
			R9FAC74AD01BE7092329C6259BE11B23B = new bool[triangles.Length / 3];
			R6131EBBC9ACBC92169FE48E5FAB9A3B5 = new int[triangles.Length / 3];
			for (int i = 0; i < area_tag.Length; i++)
			{
				area_tag[i] = id;
			}
		}

		public Vector3[] Vertices { get { return R2A6A354B820EFA3C57FEC9ACE66F8431; } }
		public int[] tris { get { return RE7EADE4DB3DCF663F5A97F6284D1F421; } }
		public bool[] areas { get { return R9FAC74AD01BE7092329C6259BE11B23B; } }
		public int[] area_tag { get { return R6131EBBC9ACBC92169FE48E5FAB9A3B5; } }

		/// <summary>
		/// A triangle is walkable when its face (the side its corners wind clockwise around, as
		/// Unity draws it) points up within the slope: the y of its unit normal is at least the
		/// given cosine. A triangle with no area is not walkable.
		/// </summary>
		public void CalculateWalkable(float walkableSlopeCos)
		{
			for (int i = 0; i < areas.Length; i++)
			{
				Vector3 a = Vertices[tris[i * 3]];
				Vector3 normal = Vector3.Cross(Vertices[tris[i * 3 + 1]] - a, Vertices[tris[i * 3 + 2]] - a);
				areas[i] = normal.magnitude > 0 && normal.y / normal.magnitude >= walkableSlopeCos;
			}
		}

		/// <summary>The same vertices with only the triangles whose walkable flag is the one given.</summary>
		public ColliderMesh RF0690799B54EA248505CFFAB150CF0FA(bool walkable)
		{
			List<int> kept = new List<int>();
			List<int> tags = new List<int>();
			for (int i = 0; i < areas.Length; i++)
			{
				if (areas[i] != walkable) continue;
				kept.AddRange(new int[] { tris[i * 3], tris[i * 3 + 1], tris[i * 3 + 2] });
				tags.Add(area_tag[i]);
			}
			ColliderMesh mesh = new ColliderMesh(Vertices, kept.ToArray(), -1);
			mesh.R7609801FC50480D19ADAB17ED6039F0C = R7609801FC50480D19ADAB17ED6039F0C;
			mesh.RF6CC9DF79483106BDCF13721DA5C95BA = RF6CC9DF79483106BDCF13721DA5C95BA;
			for (int i = 0; i < tags.Count; i++)
			{
				mesh.areas[i] = walkable;
				mesh.area_tag[i] = tags[i];
			}
			return mesh;
		}

		/// <summary>An engine mesh of these triangles, every vertex raised by lift so it shows above the surface it traces.</summary>
		public Mesh R3D3DFA1A4B46E47E9F8760C23DEA3A9C(float lift)
		{
			Mesh mesh = new Mesh();
			Vector3[] lifted = new Vector3[Vertices.Length];
			for (int i = 0; i < Vertices.Length; i++)
			{
				lifted[i] = Vertices[i] + new Vector3(0, lift, 0);
			}
			mesh.vertices = lifted;
			mesh.triangles = tris;
			return mesh;
		}
	}
}

// MeshFactory.cs has a using of this namespace; nothing is declared in it.
namespace R8621E7F28A20482B58C618E437309CEE
{
}
