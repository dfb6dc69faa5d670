using System;

namespace Navigation {
	/// <summary>A run of solid in one cell from min to max; its top is the surface that is walked on</summary>
	[Serializable]
	internal class HeightSpan {
		/// <summary>The four neighbours of a cell, one bit each</summary>
		[Flags]
		public enum Direction { East = 1, West = 2, North = 4, South = 8 }

		public float min;
		public float max;
		public float cellSize;
		public bool walkable;
		/// <summary>The id of the mesh the span came from; negative for terrains and mesh colliders</summary>
		public int region;
		/// <summary>Set once the span is reached by the flood into layers</summary>
		public bool visited;
		/// <summary>A Direction bit per walkable neighbour within climb, and a BorderFlag bit per border with another layer</summary>
		public byte connections;

		/// <summary>The bit marking a border toward the direction: the direction's bit moved four places up</summary>
		public static int BorderFlag (Direction direction) {
			return (int)direction << 4;
		}

		public static Direction Opposite (Direction direction) {
			switch (direction) {
				case Direction.East: return Direction.West;
				case Direction.West: return Direction.East;
				case Direction.North: return Direction.South;
				default: return Direction.North;
			}
		}
	}
}
