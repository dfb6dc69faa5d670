using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Navigation;
using Recast;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class NavigationTests : GameTest, IDisposable
	{
		readonly string nav = Path.Combine(Path.GetTempPath(), "nav-" + Guid.NewGuid().ToString("N") + ".nav");

		static GameObject Box(string name, Vector3 position, Vector3 size)
		{
			return Make(name, g => { g.transform.position = position; g.AddComponent<BoxCollider>().size = size; });
		}

		/// <summary>A 10x1x10 floor, its top at 0.5, and a 4x1x4 platform standing on it, its top at 1.5.</summary>
		static GameObject FloorAndPlatform()
		{
			Box("Floor", Vector3.zero, new Vector3(10, 1, 10));
			return Box("Platform", new Vector3(0, 1, 0), new Vector3(4, 1, 4));
		}

		/// <summary>A generator at the origin, set up before its Start runs.</summary>
		static RecastGenerator Generator(Action<RecastGenerator> setup)
		{
			RecastGenerator generator = Make("Recast", g => setup(g.AddComponent<RecastGenerator>())).GetComponent<RecastGenerator>();
			Host.Frame();
			return generator;
		}

		/// <summary>A flat 10x10 terrain at the origin with one tree of the prefab at (5, 0, 5), widthScale wide.</summary>
		static void Terrain(GameObject tree, float widthScale)
		{
			Make("Terrain", g =>
			{
				TerrainData data = g.AddComponent<Terrain>().terrainData;
				data.heightmapWidth = data.heightmapHeight = 10;
				data.treePrototypes = new[] { new TreePrototype { prefab = tree } };
				data.treeInstances = new[] { new TreeInstance { position = new Vector3(0.5f, 0, 0.5f), widthScale = widthScale, heightScale = 1 } };
			});
		}

		/// <summary>Runs every stage in order; returns the spans of each flood.</summary>
		static List<int> Run(RecastGenerator generator)
		{
			generator.StartRecast();
			generator.StartPolyCollection();
			for (int i = 0; generator.ContinuePolyCollection(i, 1); i++) { }
			generator.StartRasterizing();
			for (int i = 0; generator.ContinueRasterizing(i, 5); i += 5) { }
			generator.StartMakingRegions();
			List<int> floods = new List<int>();
			for (int spans; (spans = generator.ContinueMakingRegions()) > 0; ) floods.Add(spans);
			generator.FinishRecast();
			return floods;
		}

		/// <summary>Reads the file as SaveToFile lays it out; returns the cells holding a span in each layer.</summary>
		static int[] ReadNav(string path)
		{
			using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
			{
				Assert.Equal(0, r.ReadInt16());
				int[] offsets = new int[r.ReadInt32()];
				for (int i = 0; i < offsets.Length; i++) offsets[i] = r.ReadInt32();
				int[] cells = new int[offsets.Length];
				for (int i = 0; i < offsets.Length; i++)
				{
					Assert.Equal(offsets[i], r.BaseStream.Position);
					for (int f = 0; f < 7; f++) r.ReadSingle();
					int size = r.ReadInt32() * r.ReadInt32();
					for (int c = 0; c < size; c++)
						if (r.ReadBoolean()) { r.ReadSingle(); r.ReadByte(); cells[i]++; }
				}
				Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
				return cells;
			}
		}

		static int Triangles(GameObject meshes) { return meshes.GetComponentsInChildren<MeshFilter>().Sum(f => f.sharedMesh.triangles.Length / 3); }

		public new void Dispose() { File.Delete(nav); base.Dispose(); }

		[Fact]
		public void J52_FloorAndPlatform_RunInStages_GiveTwoLayers_DebugMeshes_AndTheNavFile()
		{
			FloorAndPlatform();
			RecastGenerator generator = Generator(g => g.DebugRecastMesh = g.DebugSpanMesh = true);
			generator.StartRecast();
			Assert.Equal(2, generator.StartPolyCollection());
			Assert.True(generator.ContinuePolyCollection(0, 1));
			Assert.False(generator.ContinuePolyCollection(1, 1));
			Assert.Equal(24, generator.StartRasterizing());
			Assert.True(generator.ContinueRasterizing(0, 12));
			Assert.False(generator.ContinueRasterizing(12, 12));
			Assert.Equal(20 * 20, generator.StartMakingRegions());
			// The floor around the platform (100 cells less the platform's 16 and the 8 its far sides wall off), then the platform top.
			Assert.Equal(new[] { 76, 16, 0 }, new[] { generator.ContinueMakingRegions(), generator.ContinueMakingRegions(), generator.ContinueMakingRegions() });
			generator.FinishRecast();
			generator.CreateAllDebugRegionMesh();

			Assert.Equal(4, Triangles(generator.DebugRecastMeshObject.transform.Find("WalkableMesh").gameObject));
			// The debug meshes sit 0.01 above the tops they trace (0.5 and 1.5).
			Assert.Equal(new[] { 0.51f, 1.51f }, generator.DebugRecastMeshObject.transform.Find("WalkableMesh").GetComponentsInChildren<MeshFilter>()
				.SelectMany(f => { Vector3[] vertices = f.sharedMesh.vertices; return f.sharedMesh.triangles.Select(i => vertices[i]); }).Select(v => (float)Math.Round(v.y, 3)).Distinct().OrderBy(y => y));
			Assert.Equal(20, Triangles(generator.DebugRecastMeshObject.transform.Find("NotWalkableMesh").gameObject));
			Assert.True(Triangles(generator.DebugSpanMeshObject) > 0);
			Assert.Equal(new[] { 76 * 2, 16 * 2 }, generator.DebugRegionSubMeshObject.Select(Triangles));
			generator.WriteNavMesh(nav);
			Assert.Equal(new[] { 76, 16 }, ReadNav(nav));
		}

		[Fact]
		public void NavigationGrid_SnapsXAndZOutwardToTheCellSize_AndLeavesY()
		{
			NavigationGrid grid = ScriptableObject.CreateInstance<NavigationGrid>();
			grid.Build(new List<Bounds> { new Bounds(new Vector3(0.3f, 0.3f, -0.2f), new Vector3(2, 2, 2)) }, 0.5f, 1);
			Assert.Equal(new Vector3(-1f, -0.7f, -1.5f), grid.GetGrid().min);
			Assert.Equal(new Vector3(1.5f, 1.3f, 1f), grid.GetGrid().max);
			Assert.Equal(5, grid.GetGrid().columns.GetWidth());
			Assert.Equal(5, grid.GetGrid().columns.GetDepth());
		}

		// The platform top is 1 above the floor: a climb of 1 does not join them, one a little higher does.
		// A layer is kept only with more spans than MinRegionSize (the platform has 16).
		[Theory, InlineData(1f, 0, 2), InlineData(1.01f, 0, 1), InlineData(1f, 15, 2), InlineData(1f, 16, 1)]
		public void Flood_JoinsUnderTheClimbHeightNotAtIt_AndKeepsLayersLargerThanMinRegionSize(float climb, int minRegionSize, int layers)
		{
			FloorAndPlatform();
			RecastGenerator generator = Generator(g => { g.CellStepHeight = climb; g.MinRegionSize = minRegionSize; });
			Assert.Equal(climb > 1 ? new[] { 92 } : new[] { 76, 16 }, Run(generator));
			Assert.Equal(layers, generator.DebugRegionSubMeshObject.Length);
		}

		[Theory, InlineData("tag"), InlineData("EditorOnly by default"), InlineData("layer"), InlineData("object")]
		public void Blacklists_AndLayerWhitelist_LeaveThePlatformOut(string how)
		{
			GameObject platform = FloorAndPlatform();
			RecastGenerator generator = Generator(g =>
			{
				if (how == "tag") { platform.tag = "Platform"; g.TagBlacklist = new[] { "Platform" }; }
				if (how == "EditorOnly by default") { platform.tag = "EditorOnly"; g.TagBlacklist = null; }
				if (how == "layer") { platform.layer = 8; g.LayerWhitelist = Enumerable.Range(0, 32).Select(i => i != 8).ToArray(); }
				if (how == "object") g.ObjectBlacklist = new[] { platform };
			});
			Assert.Equal(new[] { 100 }, Run(generator));
			Assert.Equal(12, generator.StartRasterizing());
		}

		[Fact]
		public void WithoutData_DebugMeshesAndTheFile_LogNoRecastData()
		{
			RecastGenerator generator = Generator(g => { });
			generator.CreateDebugRecastMesh();
			generator.CreateDebugSpanMesh();
			generator.WriteNavMesh(nav);
			Assert.Equal(Enumerable.Repeat("No recast data, refresh first.", 3), Host.Log);
			Assert.False(File.Exists(nav));
		}

		[Fact]
		public void MeshFactory_NextId_IsZeroAfterResetId()
		{
			MeshFactory.NextId();
			MeshFactory.ResetId();
			Assert.Equal(0, MeshFactory.NextId());
			Assert.Equal(1, MeshFactory.NextId());
		}

		// At a cell size of 0.3 the layer's bounds are not whole multiples in float: the trim must round, not cut.
		[Fact]
		public void Layer_KeepsEveryCellItReached_AtCellSize0_3()
		{
			Box("Floor", Vector3.zero, new Vector3(10, 1, 10));
			RecastGenerator generator = Generator(g => { g.CellSize = 0.3f; g.RecastDistance = 7; });
			List<int> floods = Run(generator);
			generator.WriteNavMesh(nav);
			Assert.Equal(floods, ReadNav(nav));
		}

		// A flat 10x10 terrain and a tree on it at (5, 0, 5), its 2x4x2 box reaching x 4; the area ends at x 4.4.
		[Fact]
		public void Terrain_IsCollectedFromEdgeToEdge_WithATreeWhoseBoxReachesTheArea()
		{
			GameObject tree = Host.Prefab(Make("Tree", g => { BoxCollider box = g.AddComponent<BoxCollider>(); box.center = new Vector3(0, 2, 0); box.size = new Vector3(2, 4, 2); }));
			Terrain(tree, 1);
			RecastGenerator generator = Generator(g => { g.transform.position = new Vector3(-0.6f, 0, 5); g.RecastDistance = 5; g.DebugRecastMesh = true; });
			generator.StartRecast();
			Assert.Equal(1, generator.StartPolyCollection());
			Assert.False(generator.ContinuePolyCollection(0, 1));
			// The terrain from x 0 to 5 and z 0 to 10, two triangles a step, and the tree's 12.
			Assert.Equal(5 * 10 * 2 + 12, generator.StartRasterizing());
			generator.FinishRecast();
			Mesh walkable = generator.DebugRecastMeshObject.transform.Find("WalkableMesh").GetComponentInChildren<MeshFilter>().sharedMesh;
			Vector3[] vertices = walkable.vertices;
			Vector3[] ground = walkable.triangles.Select(i => vertices[i]).Where(v => v.y < 1).ToArray();
			Assert.Equal(new[] { 0f, 5f, 0f, 10f }, new[] { ground.Min(v => v.x), ground.Max(v => v.x), ground.Min(v => v.z), ground.Max(v => v.z) });
		}

		// The tree's mesh collider is a 2x2 quad at height 4; the tree stands at (5, 0, 5) twice as wide, so the quad
		// spans x 3 to 7 around it.
		[Fact]
		public void Terrain_TreeMeshIsScaledAboutTheTree()
		{
			Mesh quad = new Mesh { vertices = new[] { new Vector3(-1, 4, -1), new Vector3(-1, 4, 1), new Vector3(1, 4, 1), new Vector3(1, 4, -1) }, triangles = new[] { 0, 1, 2, 0, 2, 3 } };
			Terrain(Host.Prefab(Make("Tree", g => g.AddComponent<MeshCollider>().sharedMesh = quad)), 2);
			RecastGenerator generator = Generator(g => { g.transform.position = new Vector3(5, 0, 5); g.RecastDistance = 5; g.DebugRecastMesh = true; });
			Run(generator);
			Mesh walkable = generator.DebugRecastMeshObject.transform.Find("WalkableMesh").GetComponentInChildren<MeshFilter>().sharedMesh;
			Vector3[] vertices = walkable.vertices;
			Vector3[] top = walkable.triangles.Select(i => vertices[i]).Where(v => v.y > 1).ToArray();
			Assert.Equal(new[] { 3f, 7f }, new[] { top.Min(v => v.x), top.Max(v => v.x) });
		}

		[Fact]
		public void NavFile_ReplacesALongerFileWhole()
		{
			File.WriteAllBytes(nav, new byte[5000]);
			Box("Floor", Vector3.zero, new Vector3(10, 1, 10));
			RecastGenerator generator = Generator(g => { });
			Run(generator);
			generator.WriteNavMesh(nav);
			Assert.Equal(new[] { 100 }, ReadNav(nav));
		}
	}
}
