/*
 * Unity component that bakes navigation data in three stages: gathering collider geometry inside a
 * set of bounds, rasterizing those triangles into a grid, and grouping grid cells into regions
 * that can be saved to a file. StartRecast builds fresh stage objects from the inspector settings.
 * The caller then runs each Start/Continue pair in order, because each stage reads the output of
 * the one before it through the three serialized stage fields. The collection and rasterizing
 * Continue calls take a start index and a count. FinishRecast rebuilds the debug meshes and sizes
 * the per-region arrays, and CancelRecast destroys the stage objects.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Navigation;

namespace Recast
{
	[AddComponentMenu("RAIN/Components/Path/Recast Generator")]
	public class RecastGenerator : MonoBehaviour
	{
		public GameObject RecastObject;
		/// <summary>
		/// When true, the bounds are a cube around this transform and RecastObject is ignored.
		/// </summary>
		public bool UseRecastDistance = true;
		/// <summary>
		/// Half the cube's edge: 10 gives a 20 by 20 by 20 box centered on the transform.
		/// </summary>
		public float RecastDistance = 10;
		public float MaxSlopeInDegrees = 45;
		public float CellSize = 1;
		public float CellMergeHeight = 1;
		public float CellStepHeight = 1;
		public int MinRegionSize = 0;

		public bool DebugRecastMesh = false;
		public GameObject DebugRecastMeshObject = null;

		public bool DebugSpanMesh = false;
		public GameObject DebugSpanMeshObject = null;

		public bool DebugRegionMeshOpen = false;
		/// <summary>
		/// Parallel arrays indexed by region layer, sized in FinishRecast and set to null by
		/// DestroyAllDebugRegionMesh.
		/// </summary>
		public bool[] DebugRegionSubMesh = null;
		public GameObject[] DebugRegionSubMeshObject = null;

		public bool TagBlacklistOpen = false;
		public string[] TagBlacklist = null;

		public GameObject ObjectBlacklistOpen;
		public GameObject[] ObjectBlacklist = null;

		public bool LayerWhitelistOpen = false;
		/// <summary>
		/// Expects one entry per Unity layer, 32 in all.
		/// </summary>
		public bool[] LayerWhitelist = null;

		public string TexturePath;

		public string NavGridFilename;

		/// <summary>
		/// Stage outputs: the collector's meshes feed the grid, and the grid feeds the baker.
		/// </summary>
		[SerializeField]
		ColliderMeshCollector RecastGeometry2;
		[SerializeField]
		NavigationGrid RecastRasterization2;
		[SerializeField]
		NavigationBaker RecastRegions2;

		public void Start()
		{
			// Fills in defaults only when the values are missing; a whitelist of the wrong length
			// is replaced by one with every layer allowed.
			if (TagBlacklist == null)
			{
				TagBlacklist = new string[] { "EditorOnly" };
			}
			if (LayerWhitelist == null || LayerWhitelist.Length != 32)
			{
				LayerWhitelist = new bool[32];
				for (int i = 0; i < 32; i++)
				{
					LayerWhitelist[i] = true;
				}
			}
		}

		public void StartRecast()
		{
			List<Bounds> CollectionBounds = new List<Bounds>();

			// If UseRecastDistance is false and RecastObject is null, the bounds list stays empty.
			if (UseRecastDistance)
			{
				CollectionBounds.Add(new Bounds(transform.position, new Vector3(RecastDistance * 2, RecastDistance * 2, RecastDistance * 2)));
			}
			else if (RecastObject != null)
			{
				// Adds one box per collider, so a child with three colliders adds three bounds.
				Collider[] ChildColliders = RecastObject.GetComponentsInChildren<Collider>();

				for (int i = 0; i < ChildColliders.Length; i++)
				{
					CollectionBounds.Add(ChildColliders[i].bounds);
				}
			}

			// Each stage destroys the previous instance before creating a new one, so a rerun
			// never keeps outputs from an older bake.
			DestroyImmediate(RecastGeometry2);
			RecastGeometry2 = ScriptableObject.CreateInstance<ColliderMeshCollector>();
			RecastGeometry2.Configure(CollectionBounds, MaxSlopeInDegrees, CellSize, TagBlacklist, ObjectBlacklist, LayerWhitelist);
			
			DestroyImmediate(RecastRasterization2);
			RecastRasterization2 = ScriptableObject.CreateInstance<NavigationGrid>();
			RecastRasterization2.Build(CollectionBounds, CellSize, CellMergeHeight);

			DestroyImmediate(RecastRegions2);
			RecastRegions2 = ScriptableObject.CreateInstance<NavigationBaker>();
			RecastRegions2.Initialize(CellStepHeight, MinRegionSize);
		}

		public void FinishRecast()
		{
			
			DestroyDebugRecastMesh();
			if (DebugRecastMesh)
			{
				CreateDebugRecastMesh();
			}
			DestroyDebugSpanMesh();
			if (DebugSpanMesh)
			{
				CreateDebugSpanMesh();
			}
			// Region meshes must be destroyed before the arrays below are replaced, because the
			// old arrays hold the only references to them.
			DestroyAllDebugRegionMesh();

			var RegionSpans = RecastRegions2.GetLayers();

			// Entries start as false and null; CreateDebugRegionMesh fills them one layer at a
			// time.
			DebugRegionSubMesh = new bool[RegionSpans.Count];
			DebugRegionSubMeshObject = new GameObject[RegionSpans.Count];
		}

		public void CancelRecast()
		{
			// Passes true so the objects are destroyed even if they are assets. The fields are
			// then null, so the Create and Write methods log errors until StartRecast runs again.
			DestroyImmediate(RecastGeometry2, true);
			RecastGeometry2 = null;
			DestroyImmediate(RecastRasterization2, true);
			RecastRasterization2 = null;
			DestroyImmediate(RecastRegions2, true);
			RecastRegions2 = null;
		}

		public int StartPolyCollection()
		{
			return RecastGeometry2.GatherSources();
		}

		public bool ContinuePolyCollection(int aPoly, int aAmount)
		{
			return RecastGeometry2.ProcessRange(aPoly, aAmount);
		}

		public int StartRasterizing()
		{
			return RecastRasterization2.SetMeshes(RecastGeometry2.GetMeshes());
		}

		public bool ContinueRasterizing(int aTriangle, int aAmount)
		{
			return RecastRasterization2.ProcessTriangleRange(aTriangle, aAmount);
		}

		public int StartMakingRegions()
		{
			// Reads the grid, so it must come after rasterizing has finished.
			return RecastRegions2.GetCellCount(RecastRasterization2.GetGrid());
		}

		public int ContinueMakingRegions()
		{
			return RecastRegions2.BuildRegions();
		}

		public void CreateDebugRecastMesh()
		{
			// Returns if the mesh already exists; to rebuild it, call Destroy first.
			if (DebugRecastMeshObject != null)
			{
				return;
			}

			if (RecastGeometry2 == null)
			{
				Debug.LogError("No recast data, refresh first.");
				return;
			}

			double CosWalkable = Math.Cos(MaxSlopeInDegrees * Math.PI / 180);

			DebugRecastMeshObject = new GameObject("DebugRecastMesh");
			DebugRecastMeshObject.transform.parent = transform;

			var Triangles = RecastGeometry2.GetMeshes();

			// Builds two child meshes from the same triangles, with the flag set to true for one
			// and false for the other.
			GameObject WalkableMesh = MeshFactory.CreateMeshObject(Triangles, true, "WalkableMesh");
			WalkableMesh.transform.parent = DebugRecastMeshObject.transform;
			GameObject NotWalkableMesh = MeshFactory.CreateMeshObject(Triangles, false, "NotWalkableMesh");
			NotWalkableMesh.transform.parent = DebugRecastMeshObject.transform;
		}

		public void DestroyDebugRecastMesh()
		{
			if (DebugRecastMeshObject == null)
			{
				return;
			}

			// The field is not cleared here. After DestroyImmediate, Unity's overloaded == reports
			// the object as null, so the check in CreateDebugRecastMesh still passes.
			DestroyAllOldMeshes(DebugRecastMeshObject);
		}

		public void CreateDebugSpanMesh()
		{
			if (DebugSpanMeshObject != null)
			{
				return;
			}

			if (RecastRasterization2 == null)
			{
				Debug.LogError("No recast data, refresh first.");
				return;
			}

			DebugSpanMeshObject = MeshFactory.CreateTexturedMesh(RecastRasterization2.GetMeshes(), "DebugSpanMesh", TexturePath);
			DebugSpanMeshObject.transform.parent = transform;
		}

		public void DestroyDebugSpanMesh()
		{
			if (DebugSpanMeshObject == null)
			{
				return;
			}

			DestroyAllOldMeshes(DebugSpanMeshObject);
		}

		public void CreateAllDebugRegionMesh()
		{
			// Needs FinishRecast to have sized the arrays first; otherwise the array is null.
			for (int i = 0; i < DebugRegionSubMeshObject.Length; i++)
			{
				CreateDebugRegionMesh(i);
			}
		}

		public void DestroyAllDebugRegionMesh()
		{
			if (DebugRegionSubMeshObject == null)
			{
				return;
			}

			for (int i = 0; i < DebugRegionSubMeshObject.Length; i++)
			{
				DestroyDebugRegionMesh(i);
			}
			DebugRegionSubMesh = null;
			DebugRegionSubMeshObject = null;
		}

		public void CreateDebugRegionMesh(int aRegion)
		{
			// Returns early while the arrays are cleared, or if this region's mesh already exists.
			if (DebugRegionSubMeshObject == null || DebugRegionSubMeshObject[aRegion] != null)
			{
				return;
			}

			if (RecastRegions2 == null)
			{
				Debug.LogError("No recast data, refresh first.");
				return;
			}

			var Region = RecastRegions2.GetLayerPatches(aRegion);

			// The flag and object entries are kept in step, and DestroyDebugRegionMesh resets
			// both.
			DebugRegionSubMesh[aRegion] = true;

			DebugRegionSubMeshObject[aRegion] = MeshFactory.CreateTexturedMesh(Region, "DebugRegionMesh", TexturePath);
			DebugRegionSubMeshObject[aRegion].transform.parent = transform;
		}

		public void DestroyDebugRegionMesh(int aRegion)
		{
			if (DebugRegionSubMeshObject == null || DebugRegionSubMeshObject[aRegion] == null)
			{
				return;
			}

			DestroyAllOldMeshes(DebugRegionSubMeshObject[aRegion]);

			DebugRegionSubMesh[aRegion] = false;
			DebugRegionSubMeshObject[aRegion] = null;
		}

		public void WriteNavMesh(string aFilename)
		{
			if (RecastRegions2 == null)
			{
				Debug.LogError("No recast data, refresh first.");
				return;
			}

			RecastRegions2.SaveToFile(aFilename);
		}

		void DestroyAllOldMeshes(GameObject aMeshParentObject)
		{
			// For each child mesh, destroys the mesh, then the material's shader, then the
			// material, and finally the parent object.
			MeshFilter[] meshFilters=aMeshParentObject.GetComponentsInChildren<MeshFilter>();

			for (int i = 0; i < meshFilters.Length; i++)
			{
				DestroyImmediate(meshFilters[i].sharedMesh);
				// The shader is reached through the material, so it has to be destroyed before the
				// material. Each MeshFilter's object must also carry a MeshRenderer with a
				// material.
				DestroyImmediate(meshFilters[i].GetComponent<MeshRenderer>().sharedMaterial.shader);
				DestroyImmediate(meshFilters[i].GetComponent<MeshRenderer>().sharedMaterial);
			}

			DestroyImmediate(aMeshParentObject);
		}
	}
}
