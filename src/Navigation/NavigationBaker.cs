/*
 * Splits the walkable spans of a CellGrid into height layers by repeated flood fills. Call
 * Initialize, then GetCellCount to store and build the field, then BuildRegions until it returns
 * 0. Each fill marks the spans it reaches as visited, so every call starts from a new seed. A
 * layer is kept only if it holds more spans than minRegionArea. Kept layers can be turned into
 * collider patches or written to a file with an offset table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Navigation {
	[System.Serializable]
	internal class NavigationBaker : ScriptableObject {
		/// <summary>
		/// Two spans are joined only when their top heights differ by strictly less than this.
		/// </summary>
		float walkableClimb;
		int minRegionArea;
		CellGrid field;

		/// <summary>Layers that were large enough to be kept</summary>
		[SerializeField]
		List<HeightLayer> layers;

		/// <summary>
		/// Must run before BuildRegions, which adds to the layers list created here.
		/// </summary>
		public void Initialize (float walkableClimb, int minRegionArea) {
			this.walkableClimb = walkableClimb;
			this.minRegionArea = minRegionArea;
			this.layers = new List<HeightLayer>();
		}

		/// <summary>Prepares the field and returns the number of cells in it</summary>
		public int GetCellCount (CellGrid field) {
			this.field = field;
			this.field.Build();
			// Returns the cell count, not the span count; a 10 by 20 grid gives 200.
			return this.field.columns.GetWidth() * this.field.columns.GetDepth();
		}

		/// <summary>Flood fills the next unvisited walkable span into a layer. Returns the number of spans reached.</summary>
		public int BuildRegions () {
			// Returns 0 once no unvisited walkable span remains, which ends the caller's loop.
			QueueEntry seed = FindSeed(field);
			if (seed == null) {
				return 0;
			}
			// The span count is returned even when the layer is too small to keep.
			return FloodLayer(seed, field);
		}

		public List<List<ColliderMesh>> GetLayerPatches () {
			List<List<ColliderMesh>> patches = new List<List<ColliderMesh>>();
			for (int i = 0; i < layers.Count; i++) {
				patches.Add(layers[i].BuildPatches());
			}
			return patches;
		}

		public List<ColliderMesh> GetLayerPatches (int index) {
			return layers[index].BuildPatches();
		}

		public void SaveToFile (string path) {
			// File.Create empties an existing file, so no bytes of a longer old one are left after the layers.
			BinaryWriter writer = new BinaryWriter(File.Create(path));
			// The layout is a 16-bit zero, the layer count, one int offset per layer, then each
			// layer's data.
			writer.Write((short)0);
			writer.Write(layers.Count);
			long tablePosition = writer.Seek(0, SeekOrigin.Current);
			// Reserves 4 bytes per offset, because offsets are known only after the layers are
			// written. With 3 layers the table is 12 bytes and the first layer starts at byte 18.
			writer.Seek(layers.Count * 4, SeekOrigin.Current);
			int[] offsets = new int[layers.Count];
			for (int i = 0; i < layers.Count; i++) {
				offsets[i] = (int)writer.Seek(0, SeekOrigin.Current);
				layers[i].Write(writer);
			}
			writer.Seek((int)tablePosition, SeekOrigin.Begin);
			for (int i = 0; i < offsets.Length; i++) {
				writer.Write(offsets[i]);
			}
			writer.Close();
		}

		public List<HeightLayer> GetLayers () {
			return layers;
		}

		/// <summary>Finds the first walkable span that has not been assigned to a layer yet</summary>
		QueueEntry FindSeed (CellGrid field) {
			// Scans with x in the outer loop, then z, then spans in column order, and returns the
			// first match.
			for (int x = 0; x < field.columns.GetWidth(); x++) {
				for (int z = 0; z < field.columns.GetDepth(); z++) {
					Column column = field.columns.GetColumn(x, z);
					if (column == null) continue;

					for (int i = 0; i < column.spans.Count; i++) {
						if (!column.spans[i].visited && column.spans[i].walkable) {
							return new QueueEntry(x, z, i, column.spans[i].max);
						}
					}
				}
			}
			return null;
		}

		/// <summary>Collects all spans reachable from the seed into a new layer, lowest spans first</summary>
		int FloodLayer (QueueEntry seed, CellGrid field) {
			int spanCount = 0;

			HeightLayer layer = new HeightLayer();
			// The bounds start inverted, so the first cell's Min and Max replace them.
			layer.min = field.max;
			layer.max = field.min;
			layer.cellSize = field.cellSize;
			// Sized to the whole field during the fill and trimmed afterwards.
			layer.grid = new ColumnGrid(field.columns.GetWidth(), field.columns.GetDepth());

			LinkedList<QueueEntry> queue = new LinkedList<QueueEntry>();
			queue.AddLast(seed);

			while (queue.Count > 0) {
				QueueEntry entry = queue.First.Value;
				queue.RemoveFirst();

				HeightSpan span = field.columns.GetColumn(entry.CellX, entry.CellZ).spans[entry.SpanIndex];
				// A span can be queued more than once; later copies are skipped here.
				if (span.visited) continue;

				span.visited = true;
				spanCount++;

				// False when another span of this layer already holds this cell. The span is still
				// counted, but its neighbors are not queued.
				bool isNewCell = layer.grid.GetSpan(entry.CellX, entry.CellZ) == null;
				if (isNewCell) {
					layer.grid.SetSpan(entry.CellX, entry.CellZ, span);
					float worldX = field.min.x + entry.CellX * field.cellSize;
					float worldZ = field.min.z + entry.CellZ * field.cellSize;
					layer.min = new Vector3(Math.Min(layer.min.x, worldX), field.min.y, Math.Min(layer.min.z, worldZ));
					layer.max = new Vector3(Math.Max(layer.max.x, worldX), field.max.y, Math.Max(layer.max.z, worldZ));
				}

				NeighborOffset[] neighbors = new NeighborOffset[4];
				neighbors[0] = new NeighborOffset(entry.CellX + 1, entry.CellZ, HeightSpan.Direction.East);
				neighbors[1] = new NeighborOffset(entry.CellX - 1, entry.CellZ, HeightSpan.Direction.West);
				neighbors[2] = new NeighborOffset(entry.CellX, entry.CellZ + 1, HeightSpan.Direction.North);
				neighbors[3] = new NeighborOffset(entry.CellX, entry.CellZ - 1, HeightSpan.Direction.South);

				foreach (NeighborOffset neighbor in neighbors) {
					if (neighbor.OffsetX < 0 || neighbor.OffsetX >= field.columns.GetWidth() || neighbor.OffsetZ < 0 || neighbor.OffsetZ >= field.columns.GetDepth()) {
						continue;
					}

					Column column = field.columns.GetColumn(neighbor.OffsetX, neighbor.OffsetZ);
					HeightSpan existing = layer.grid.GetSpan(neighbor.OffsetX, neighbor.OffsetZ);
					if (column == null) continue;

					for (int n = 0; n < column.spans.Count; n++) {
						HeightSpan other = column.spans[n];
						// With walkableClimb 0.5, heights 1.0 and 1.4 connect, but 1.0 and 1.5 do
						// not.
						if (!other.walkable || Math.Abs(other.max - span.max) >= walkableClimb) {
							continue;
						}

						span.connections |= (byte)neighbor.Direction;

						if (existing == null) {
							// Neighbors are queued only from a span that claimed its cell, and
							// only into cells the layer does not hold yet.
							if (isNewCell) {
								// Keep the queue sorted by height
								LinkedListNode<QueueEntry> node = queue.First;
								while (true) {
									if (node == null) {
										queue.AddLast(new QueueEntry(neighbor.OffsetX, neighbor.OffsetZ, n, other.max));
										break;
									}
									// Inserts before the first strictly higher entry, so equal
									// heights stay in arrival order.
									if (other.max < node.Value.Height) {
										queue.AddBefore(node, new QueueEntry(neighbor.OffsetX, neighbor.OffsetZ, n, other.max));
										break;
									}
									node = node.Next;
								}
							}
						} else if ((!isNewCell && other == existing) || (isNewCell && other != existing)) {
							span.connections |= (byte)HeightSpan.BorderFlag(neighbor.Direction);
							other.connections |= (byte)HeightSpan.BorderFlag(HeightSpan.Opposite(neighbor.Direction));
						}
					}
				}
			}

			// Max held the corner of the last cell; adding cellSize makes it the far edge, so a
			// single cell gives width 1.
			layer.max.x += layer.cellSize;
			layer.max.z += layer.cellSize;

			// Trim the layer grid to the bounds of the spans it holds. The bounds are whole cells apart,
			// so Round absorbs float error: at cellSize 0.3 a width of 34 cells can divide to 33.9999.
			int width = (int)Math.Round((layer.max.x - layer.min.x) / layer.cellSize);
			int depth = (int)Math.Round((layer.max.z - layer.min.z) / layer.cellSize);
			ColumnGrid trimmed = new ColumnGrid(width, depth);
			// The trimmed grid's origin within the field grid, in cells.
			int offsetX = (int)Math.Round((layer.min.x - field.min.x) / layer.cellSize);
			int offsetZ = (int)Math.Round((layer.min.z - field.min.z) / layer.cellSize);

			for (int x = 0; x < width; x++) {
				for (int z = 0; z < depth; z++) {
					trimmed.SetSpan(x, z, layer.grid.GetSpan(offsetX + x, offsetZ + z));
				}
			}
			layer.grid = trimmed;

			if (spanCount > minRegionArea) {
				layers.Add(layer);
			}
			return spanCount;
		}

		/// <summary>
		/// Holds absolute neighbor coordinates plus the direction bit used in connections.
		/// </summary>
		class NeighborOffset {
			public int OffsetX;
			public int OffsetZ;
			public HeightSpan.Direction Direction;

			public NeighborOffset (int x, int z, HeightSpan.Direction direction) {
				OffsetX = x;
				OffsetZ = z;
				Direction = direction;
			}
		}

		/// <summary>
		/// Height is the span's max, which orders the flood queue.
		/// </summary>
		class QueueEntry {
			public int CellX;
			public int CellZ;
			public int SpanIndex;
			public float Height;

			public QueueEntry (int x, int z, int spanIndex, float height) {
				CellX = x;
				CellZ = z;
				SpanIndex = spanIndex;
				Height = height;
			}
		}
	}
}
