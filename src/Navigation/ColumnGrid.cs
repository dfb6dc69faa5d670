using System;

namespace Navigation {
	/// <summary>A width (x) by depth (z) grid of cells, each holding a column of spans or a single span</summary>
	[Serializable]
	internal class ColumnGrid {
		int width;
		int depth;
		Column[] columns;
		HeightSpan[] spans;

		public ColumnGrid (int width, int depth) {
			this.width = width;
			this.depth = depth;
			columns = new Column[width * depth];
			spans = new HeightSpan[width * depth];
		}

		public int GetWidth () { return width; }
		public int GetDepth () { return depth; }

		public Column GetColumn (int x, int z) { return columns[x * depth + z]; }
		public void SetColumn (int x, int z, Column column) { columns[x * depth + z] = column; }

		public HeightSpan GetSpan (int x, int z) { return spans[x * depth + z]; }
		public void SetSpan (int x, int z, HeightSpan span) { spans[x * depth + z] = span; }
	}
}
