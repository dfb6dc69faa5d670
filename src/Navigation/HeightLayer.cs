using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Navigation {
	/// <summary>One layer of the flood: at most one span per cell, between the cell corners min and max</summary>
	[Serializable]
	internal class HeightLayer {
		public Vector3 min;
		public Vector3 max;
		public float cellSize;
		public ColumnGrid grid;

		/// <summary>A quad of the cell's size on top of each span, merged into chunks</summary>
		public List<ColliderMesh> BuildPatches () {
			List<ColliderMesh> patches = new List<ColliderMesh>();
			for (int x = 0; x < grid.GetWidth(); x++) {
				for (int z = 0; z < grid.GetDepth(); z++) {
					HeightSpan span = grid.GetSpan(x, z);
					if (span == null) continue;
					ColliderMesh quad = MeshFactory.BuildQuad();
					Matrix4x4 place = Matrix4x4.TRS(new Vector3(min.x + (x + 0.5f) * cellSize, span.max, min.z + (z + 0.5f) * cellSize), Quaternion.identity, new Vector3(cellSize, 1, cellSize));
					for (int i = 0; i < quad.Vertices.Length; i++) {
						quad.Vertices[i] = place.MultiplyPoint(quad.Vertices[i]);
					}
					patches.Add(quad);
				}
			}
			return MeshFactory.SplitMeshes(patches);
		}

		/// <summary>
		/// min and max (three floats each), cellSize, the grid's width and depth (ints), then for each
		/// cell, x by x and z by z within, whether it holds a span (a bool) and if so the span's top (a
		/// float) and its connections (a byte)
		/// </summary>
		public void Write (BinaryWriter writer) {
			foreach (Vector3 v in new Vector3[] { min, max }) {
				writer.Write(v.x);
				writer.Write(v.y);
				writer.Write(v.z);
			}
			writer.Write(cellSize);
			writer.Write(grid.GetWidth());
			writer.Write(grid.GetDepth());
			for (int x = 0; x < grid.GetWidth(); x++) {
				for (int z = 0; z < grid.GetDepth(); z++) {
					HeightSpan span = grid.GetSpan(x, z);
					writer.Write(span != null);
					if (span == null) continue;
					writer.Write(span.max);
					writer.Write(span.connections);
				}
			}
		}
	}
}
