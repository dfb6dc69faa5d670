// Stand-in for Unity's terrain: Terrain, TerrainData, trees and TerrainCollider; plain: the heightmap is flat (every height 0), its size and trees as the host sets them.
namespace UnityEngine
{
	public sealed partial class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
		/// <summary>The height of the surface under the world position, above the terrain's own position.</summary>
		public float SampleHeight(Vector3 worldPosition) { return 0; }
	}

	public sealed partial class TerrainData : Object
	{
		public int heightmapWidth, heightmapHeight;
		/// <summary>The size of one heightmap step: x and z between samples, y the full height.</summary>
		public Vector3 heightmapScale = Vector3.one;
		public TreePrototype[] treePrototypes = new TreePrototype[0];
		public TreeInstance[] treeInstances = new TreeInstance[0];
	}

	public sealed partial class TreePrototype { public GameObject prefab; }

	public partial struct TreeInstance
	{
		/// <summary>Position within the terrain, each axis 0 to 1.</summary>
		public Vector3 position;
		public float widthScale, heightScale;
		public int prototypeIndex;
	}

	public sealed partial class TerrainCollider : Collider { }
}
