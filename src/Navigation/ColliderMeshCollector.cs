/*
 * Turns the scene's colliders and terrains into ColliderMesh geometry in batches. Configure must
 * run first to set the area bounds, slope limit and filters. GatherSources then captures every
 * Collider and Terrain and resets the result list. ProcessRange is called with consecutive index
 * ranges until it returns false. Sources are numbered colliders first, then terrains: colliders
 * become box or transformed mesh geometry, and terrains add their trees plus gridded height
 * surfaces. When the last terrain is done, the meshes go through MeshFactory.SplitMeshes and
 * GetMeshes returns them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Navigation {
	[Serializable]
	class ColliderMeshCollector : ScriptableObject
	{
		List<Bounds> areaBounds;
		float walkableSlopeCos;
		float maxClimb;
		string[] ignoredTags;
		GameObject[] ignoredObjects;
		/// <summary>
		/// Indexed directly by a GameObject's layer number, so it needs an entry for every layer
		/// that a scanned object uses.
		/// </summary>
		bool[] includedLayers;
		Collider[] colliders;
		Terrain[] terrains;
		/// <summary>
		/// Replaced by GatherSources and swapped for the split result once the last source is
		/// processed.
		/// </summary>
		[SerializeField]
		List<ColliderMesh> collectedMeshes;

		public void Configure(List<Bounds> bounds, float slopeAngle, float climb, string[] tags, GameObject[] objects, bool[] layers)
		{
			areaBounds = bounds;
			// Stores the cosine of the slope limit given in degrees, for example 60 becomes 0.5;
			// it is passed to every CalculateWalkable call.
			walkableSlopeCos = (float)Math.Cos(slopeAngle * Math.PI / 180d);
			maxClimb = climb;
			ignoredTags = tags;
			// A null list becomes empty so the Array.IndexOf checks below can run unguarded.
			ignoredObjects = objects ?? new GameObject[0];
			includedLayers = layers;
		}

		public int GatherSources()
		{
			colliders = (Collider[])GameObject.FindObjectsOfType(typeof(Collider));
			terrains = (Terrain[])GameObject.FindObjectsOfType(typeof(Terrain));
			collectedMeshes = new List<ColliderMesh>();
			// This total is the exclusive upper bound of the indices that ProcessRange accepts.
			return colliders.Length + terrains.Length;
		}

		/// <summary>
		/// Processes sources [start, start+count) and returns true while any remain. For example,
		/// with 10 colliders and 3 terrains, ProcessRange(8,5) converts colliders 8 and 9, shifts
		/// to terrain indices 0..3, converts all three terrains, splits the meshes and returns
		/// false.
		/// </summary>
		public bool ProcessRange(int start, int count)
		{
			int index = start;
			int end = start + count;
			while (index < end && index < colliders.Length)
			{
				ColliderMesh new_mesh = ConvertCollider(colliders[index++]);
				// Filtered or unsupported colliders yield null and add nothing, but still use up
				// their index in the batch.
				if (new_mesh == null) continue;
				collectedMeshes.Add(new_mesh);
			}
			// Moves both counters into terrain index space. A negative index means the batch ended
			// inside the colliders.
			index -= colliders.Length;
			end -= colliders.Length;
			if (index < 0) return true;
			while (index < end && index < terrains.Length)
			{
				collectedMeshes.AddRange(ConvertTerrain(terrains[index++]));
			}
			if (index < terrains.Length) return true;
			// Reached only once the final terrain has been converted, so the split runs on the
			// complete set.
			collectedMeshes = MeshFactory.SplitMeshes(collectedMeshes);
			return false;
		}

		public List<ColliderMesh> GetMeshes()
		{
			return collectedMeshes;
		}

		ColliderMesh ConvertCollider(Collider col)
		{
			// Terrains are converted separately in ConvertTerrain.
			if (col is TerrainCollider || col is WheelCollider) return null;
			if (!col.enabled || col.isTrigger) return null;
			if (!includedLayers[col.gameObject.layer]) return null;
			if (Array.IndexOf(ignoredObjects, col.gameObject) >= 0) return null;

			for(int i = 0; i < ignoredTags.Length; i++)
			{
				if (ignoredTags[i] == col.tag || ignoredTags[i] == col.gameObject.tag)
				{
					return null;
				}
			}
			// A collider is converted once, on the first area its bounds touch.
			for(int i = 0; i < areaBounds.Count; i++)
			{
				if(areaBounds[i].Intersects(col.bounds))
				{
					return CreateMesh(col);
				}
			}
			return null;
		}

		List<ColliderMesh> ConvertTerrain(Terrain terrain)
		{
			List<ColliderMesh> meshes = new List<ColliderMesh>();
			
			// A terrain with an ignored tag, an excluded layer or on the object blacklist contributes
			// neither its trees nor its surface.
			if (Array.IndexOf(ignoredObjects, terrain.gameObject) >= 0) return meshes;
			for(int i = 0; i < ignoredTags.Length; i++)
			{
				if (ignoredTags[i] == terrain.tag || ignoredTags[i] == terrain.gameObject.tag)
				{
					return meshes;
				}
			}
			if (!includedLayers[terrain.gameObject.layer]) return meshes;
			TreePrototype[] treePrototypes = terrain.terrainData.treePrototypes;
			TreeInstance[] treeInstances = terrain.terrainData.treeInstances;
			
			for(int i = 0; i < treeInstances.Length; i++)
			{
				// Get world space position
				Vector4 treePosition = new Vector4(treeInstances[i].position.x * terrain.terrainData.heightmapWidth * terrain.terrainData.heightmapScale.x, treeInstances[i].position.y * terrain.terrainData.heightmapScale.y, treeInstances[i].position.z * terrain.terrainData.heightmapHeight * terrain.terrainData.heightmapScale.z, 1);
				
				// TransformPoint takes the xyz part, and w is set back to 1 so the vector can
				// serve as a translation column.
				treePosition = terrain.transform.TransformPoint(treePosition);
				treePosition.w = 1;
				
				// Scale bounds according to the tree's scaling
				Vector3 scale = new Vector3(treeInstances[i].widthScale, treeInstances[i].heightScale, treeInstances[i].widthScale);
				Matrix4x4 m = Matrix4x4.identity;

				m.SetColumn(3, treePosition);

				// The tree uses the prototype prefab's collider, placed by the translation-only
				// matrix m.
				Collider col = treePrototypes[treeInstances[i].prototypeIndex].prefab.collider;

				// The collider's offset is taken relative to its prefab's position, so only the
				// local offset moves with the tree. Bounds takes the full size, the collider's scaled
				// by the tree's.
				Bounds bounds = new Bounds(m.MultiplyPoint(col.bounds.center - col.transform.position), Vector3.Scale(col.bounds.size, scale));
				for(int j = 0; j < areaBounds.Count; j++)
				{
					Bounds globalBounds = areaBounds[j];
					
					if (globalBounds.Intersects(bounds))
					{
						meshes.Add(CreateMesh(col, m, scale));
						// Stops after the first matching area so a tree is added only once.
						break;
					}
				}
			}
			
			// Each area gets its own surface grid, so overlapping areas sample the same terrain
			// separately.
			for(int j = 0; j < areaBounds.Count; j++)
			{
				List<ColliderMesh> terrainMesh = new List<ColliderMesh>();
				Bounds bounds = areaBounds[j];
				
				// Snaps outward to the heightmap grid, then clamps to the terrain's extent. For
				// example, with scale.x 2 and an area spanning x 3 to 9, xmin is 2, xmax is 10 and
				// width is 4 steps.
				float xmin = (float)Math.Floor((bounds.center.x-areaBounds[j].extents.x)/terrain.terrainData.heightmapScale.x) * terrain.terrainData.heightmapScale.x;
				float xmax = (float)Math.Ceiling((bounds.center.x+areaBounds[j].extents.x)/terrain.terrainData.heightmapScale.x) * terrain.terrainData.heightmapScale.x;

				float terrainXMin = terrain.transform.position.x;
				if (xmin < terrainXMin) xmin = terrainXMin;
				float terrainXMax = terrain.transform.position.x+terrain.terrainData.heightmapWidth*terrain.terrainData.heightmapScale.x;
				if (xmax > terrainXMax) xmax = terrainXMax;

				// width counts steps, not vertices. The extra column comes from the first chunk's
				// step back below.
				int width = (int)Math.Round((xmax-xmin)/terrain.terrainData.heightmapScale.x);
				
				float zmin = (float)Math.Floor((bounds.center.z-areaBounds[j].extents.z)/terrain.terrainData.heightmapScale.z) * terrain.terrainData.heightmapScale.z;
				float zmax = (float)Math.Ceiling((bounds.center.z+areaBounds[j].extents.z)/terrain.terrainData.heightmapScale.z) * terrain.terrainData.heightmapScale.z;
				
				float terrainZMin = terrain.transform.position.z;
				if (zmin < terrainZMin) zmin = terrainZMin;
				float terrainZMax = terrain.transform.position.z+terrain.terrainData.heightmapHeight*terrain.terrainData.heightmapScale.z;
				if (zmax > terrainZMax) zmax = terrainZMax;

				// depth counts rows of vertices, one more than the steps from zmin to zmax.
				int depth = (int)Math.Round((zmax-zmin)/terrain.terrainData.heightmapScale.z) + 1;
				
				// Create a grid mesh
				Vector3 tmin = new Vector3(xmin, float.MaxValue, zmin);
				Vector3 tmax = new Vector3(xmax, float.MinValue, zmax);
				
				// Generate vertices according to terrain
				int i = 0;
				// If the clamped range is empty or inverted, total is zero or negative and no
				// chunk is built.
				int total = width*depth;
				while (i < total)
				{
					// Counts the vertices still needed plus one shared column. The cap keeps each
					// chunk below 65535 vertices.
					int rows = total + depth - i;
					if (rows > 65534) rows = 65534;

					// Steps back one column so consecutive chunks share an edge row of vertices
					// and leave no seam. For example, with depth 100 and a large area, rows is
					// capped to 65534, which gives rowCount 655 and 65500 vertices, and i advances
					// to 65400. The first chunk steps back too, so i runs one column behind the
					// chunk's first column.
					i -= depth;
					// c is the chunk's first vertex column. For the first chunk i is -depth, so c
					// is 0.
					int c = i/depth + 1;
					
					// rowCount is the number of vertex columns along x in this chunk, rounded down
					// to whole columns, and colCount is the number of vertices along z.
					int rowCount = rows/depth;
					int colCount = depth;
					rows = rowCount*colCount;
					
					Vector3[] vertices = new Vector3[rows];
					for(int x=0;x<rowCount;x++)
					{
						for(int y=0;y<colCount;y++)
						{
							// Vertices are stored column by column along x, with index x*depth+y.
							// The height comes from SampleHeight added to the terrain's base y.
							vertices[x*depth+y] = new Vector3(xmin+(c+x)*terrain.terrainData.heightmapScale.x, terrain.transform.position.y, zmin+y*terrain.terrainData.heightmapScale.z);
							vertices[x*depth+y].y += terrain.SampleHeight(vertices[x*depth+y]);
							// These y extremes accumulate over every chunk of this area and feed
							// the box test below.
							tmin.y = Math.Min(tmin.y, vertices[x*depth+y].y);
							tmax.y = Math.Max(tmax.y, vertices[x*depth+y].y);
						}
					}
					
					// Each grid cell becomes two triangles, so it takes six indices.
					int[] tris = new int[(rowCount-1)*(colCount-1)*6];
					
					for(int x=0; x < rowCount-1; x++)
					{
						int baseIndex = x*(colCount-1)*6;
						for(int y=0; y < colCount-1; y++)
						{
							int index = y*6;
							tris[baseIndex + index + 0] = x*depth+(y+1);
							tris[baseIndex + index + 1] = (x+1)*depth+y;
							tris[baseIndex + index + 2] = x*depth+y;
							tris[baseIndex + index + 3] = x*depth+(y+1);
							tris[baseIndex + index + 4] = (x+1)*depth+(y+1);
							tris[baseIndex + index + 5] = (x+1)*depth+y;
						}
					}
					
					ColliderMesh m = new ColliderMesh(vertices, tris, -1);
					m.CalculateWalkable(walkableSlopeCos);
					
					terrainMesh.Add(m);
					
					// i moves past this chunk's vertices and still lags one column behind, so the
					// next chunk starts on this chunk's last column.
					i += rows;
				}

				
				// Create a box containing the mesh and test for intersection with the global bounds
				Bounds box = new Bounds();
				box.max = tmax;
				box.min = tmin;

				// All chunks of this area are kept or dropped together, depending on whether their
				// combined box meets the area.
				if (areaBounds[j].Intersects(box))
				{
					meshes.AddRange(terrainMesh);
				}
			}

			return meshes;
		}

		ColliderMesh CreateMesh(Collider col) {
			// Uses the collider's own local-to-world matrix with unit scale.
			return CreateMesh(col, col.gameObject.transform.localToWorldMatrix, new Vector3(1,1,1));
		}

		/// <summary>
		/// Box, sphere, capsule and mesh colliders are supported; any other type yields null.
		/// </summary>
		ColliderMesh CreateMesh(Collider col, Matrix4x4 matr, Vector3 scale)
		{
			if (col is BoxCollider) return CreateMesh((BoxCollider)col, matr, scale);
			if (col is SphereCollider) return CreateMesh((SphereCollider)col, matr, scale);
			if (col is CapsuleCollider) return CreateMesh((CapsuleCollider)col, matr, scale);
			if (col is MeshCollider) return CreateMesh((MeshCollider)col, matr, scale);
			return null;
		}

		ColliderMesh CreateMesh(BoxCollider box, Matrix4x4 matr, Vector3 scale)
		{
			Matrix4x4 m = Matrix4x4.identity;
			// The collider's local center is applied before matr, so it moves with the object's
			// rotation and scale.
			m.SetColumn(3, new Vector4(box.center.x, box.center.y, box.center.z, 1));
			return CreateBoxMesh(matr*m, Vector3.Scale(box.size, scale));
		}
		
		ColliderMesh CreateMesh(SphereCollider sphere, Matrix4x4 matr, Vector3 scale)
		{
			Matrix4x4 m = Matrix4x4.identity;
			m.SetColumn(3, new Vector4(sphere.center.x, sphere.center.y, sphere.center.z, 1));
			// A sphere is approximated by a cube whose edge is its diameter.
			Vector3 size = new Vector3(sphere.radius*2,sphere.radius*2,sphere.radius*2);
			return CreateBoxMesh(matr*m, Vector3.Scale(size, scale));
		}

		ColliderMesh CreateMesh(CapsuleCollider capsule, Matrix4x4 matr, Vector3 scale)
		{
			Matrix4x4 m = Matrix4x4.identity;
			m.SetColumn(3, new Vector4(capsule.center.x, capsule.center.y, capsule.center.z, 1));
			Vector3 size = new Vector3(capsule.radius*2,capsule.radius*2,capsule.radius*2);
			// Adds the height along the axis given by direction. For example, radius 0.5, height 2
			// and direction 1 give size (1, 3, 1).
			switch (capsule.direction)
			{
				case 0: size.x += capsule.height; break;
				case 1: size.y += capsule.height; break;
				case 2: size.z += capsule.height; break;
			}
			return CreateBoxMesh(matr*m, Vector3.Scale(size, scale));
		}
		
		ColliderMesh CreateMesh(MeshCollider mesh, Matrix4x4 matr, Vector3 scale)
		{
			// A mesh collider without a mesh contributes nothing.
			if (mesh.sharedMesh == null) return null;
			// The tree scale is applied before matr, in the collider's own space, so it does not
			// scale the tree's position.
			Matrix4x4 m = matr * Matrix4x4.Scale(scale);
			ColliderMesh nmesh = new ColliderMesh(mesh.sharedMesh.vertices, mesh.sharedMesh.triangles, -1);

			for (int i = 0; i < nmesh.Vertices.Length; i++)
			{
				nmesh.Vertices[i] = m.MultiplyPoint(nmesh.Vertices[i]);
			}
			nmesh.CalculateWalkable(walkableSlopeCos);
			return nmesh;
		}

		ColliderMesh CreateBoxMesh(Matrix4x4 matr, Vector3 scale)
		{
			ColliderMesh mesh = MeshFactory.BuildCube();
			for(int n=0;n<mesh.Vertices.Length;n++)
			{
				// Size is applied before the matrix, so it scales the cube in its own space and
				// leaves its placement alone.
				mesh.Vertices[n] = Vector3.Scale(mesh.Vertices[n], scale);
				mesh.Vertices[n] = matr.MultiplyPoint(mesh.Vertices[n]);
			}
			mesh.CalculateWalkable(walkableSlopeCos);
			return mesh;
		}
	}
}
