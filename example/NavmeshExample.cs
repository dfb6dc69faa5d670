/*
 * Builds a floor with a platform on it, then drives the nav-mesh generator through its stages by
 * hand and prints what each stage reports. Collection is stepped one source per call and
 * rasterizing eight triangles per call, each running until a call returns false. Region making
 * floods until a pass reports no spans. Finishing, building the debug region meshes and writing
 * the nav file follow in that order.
 */
using System;
using System.IO;
using Recast;
using UnityEngine;

// `dotnet run --project example -- navmesh`: the editor tool's part for the nav-mesh generator, over a 10x1x10 floor
// with a 4x1x4 platform standing on it: the stages in order, the debug meshes, the nav file.
public static class NavmeshExample {
	static void Box(string name, Vector3 position, Vector3 size) {
		GameObject box = new GameObject(name);
		box.transform.position = position;
		box.AddComponent<BoxCollider>().size = size;
	}

	public static void Run() {
		RecastGenerator generator = null;
		Host.Build(() => {
			Box("Floor", Vector3.zero, new Vector3(10, 1, 10));
			Box("Platform", new Vector3(0, 1, 0), new Vector3(4, 1, 4));
			generator = new GameObject("Recast").AddComponent<RecastGenerator>();
			generator.DebugRecastMesh = generator.DebugSpanMesh = true;
			generator.NavGridFilename = "navmesh.nav";
		});
		Host.Frame();
		generator.StartRecast();
		int sources = generator.StartPolyCollection();
		// The index advances by one to match the batch size of 1.
		for (int i = 0; generator.ContinuePolyCollection(i, 1); i++) { }
		int triangles = generator.StartRasterizing();
		// The index advances by the batch size, e.g. 20 triangles are handled in calls starting at
		// 0, 8 and 16.
		for (int i = 0; generator.ContinueRasterizing(i, 8); i += 8) { }
		Console.WriteLine("collection: " + sources + " colliders and terrains; rasterizing: " + triangles + " triangles");
		Console.WriteLine("region making: " + generator.StartMakingRegions() + " cells");
		// Each call runs one flood and returns its span count. The loop ends on the first count of
		// zero or less.
		for (int spans, flood = 1; (spans = generator.ContinueMakingRegions()) > 0; flood++) {
			Console.WriteLine("  flood " + flood + ": " + spans + " spans");
		}
		generator.FinishRecast();
		generator.CreateAllDebugRegionMesh();
		// The count of region sub-meshes is printed as the number of layers.
		Console.WriteLine("layers found: " + generator.DebugRegionSubMeshObject.Length);
		Console.WriteLine("debug meshes: " + generator.DebugRecastMeshObject.name + ", " + generator.DebugSpanMeshObject.name + ", "
			+ generator.DebugRegionSubMeshObject.Length + " x " + generator.DebugRegionSubMeshObject[0].name);
		generator.WriteNavMesh(generator.NavGridFilename);
		// The file's size is read after it has been written.
		Console.WriteLine("nav file: " + generator.NavGridFilename + ", " + new FileInfo(generator.NavGridFilename).Length + " bytes");
	}
}
