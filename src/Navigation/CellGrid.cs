using System;
using System.Collections.Generic;
using UnityEngine;

namespace Navigation {
	/// <summary>The rasterized field: a column of spans per cell of cellSize between min and max</summary>
	[Serializable]
	internal class CellGrid {
		public Vector3 min;
		public Vector3 max;
		public float cellSize;
		public ColumnGrid columns;

		/// <summary>min and max lie on the cell grid, so the extents are whole cells; Round absorbs float error</summary>
		public CellGrid (Vector3 min, Vector3 max, float cellSize) {
			this.min = min;
			this.max = max;
			this.cellSize = cellSize;
			columns = new ColumnGrid((int)Math.Round((max.x - min.x) / cellSize), (int)Math.Round((max.z - min.z) / cellSize));
		}

		/// <summary>Readies the spans for a new flood into layers: none visited, no connections</summary>
		public void Build () {
			ForEachSpan((x, z, span) => { span.visited = false; span.connections = 0; });
		}

		/// <summary>A box per span, from its bottom to its top over its cell, merged into chunks</summary>
		public List<ColliderMesh> GetSources () {
			List<ColliderMesh> boxes = new List<ColliderMesh>();
			ForEachSpan((x, z, span) => {
				float x0 = min.x + x * cellSize, z0 = min.z + z * cellSize, x1 = x0 + cellSize, z1 = z0 + cellSize;
				boxes.Add(MeshFactory.BuildCube(new Vector3(x0, span.min, z0), new Vector3(x0, span.min, z1), new Vector3(x1, span.min, z1), new Vector3(x1, span.min, z0),
					new Vector3(x0, span.max, z0), new Vector3(x0, span.max, z1), new Vector3(x1, span.max, z1), new Vector3(x1, span.max, z0)));
			});
			return MeshFactory.SplitMeshes(boxes);
		}

		void ForEachSpan (Action<int, int, HeightSpan> action) {
			for (int x = 0; x < columns.GetWidth(); x++) {
				for (int z = 0; z < columns.GetDepth(); z++) {
					Column column = columns.GetColumn(x, z);
					if (column == null) continue;
					foreach (HeightSpan span in column.spans) action(x, z, span);
				}
			}
		}
	}
}
