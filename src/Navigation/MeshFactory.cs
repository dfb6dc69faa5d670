/*
 * Builds collision meshes and turns them into Unity scene objects: a unit cube or a flat quad with
 * fixed winding and UVs, a merge of many meshes into chunks capped by vertex count, and a root
 * object with one child per mesh for display. Cube and quad meshes take their id from the static
 * counter behind NextId, which ResetId restarts, while merged chunks get id -1. The display
 * methods turn each mesh into a Unity mesh through R3D3DFA1A4B46E47E9F8760C23DEA3A9C(0.01f) and
 * give each child its own material with shadows off.
 */
using R8621E7F28A20482B58C618E437309CEE;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Navigation
{
    internal class MeshFactory
    {
        /// <summary>
        /// Static, so a single id sequence is shared by all callers and continues across factory
        /// instances.
        /// </summary>
        private static int nextId;

        public MeshFactory()
        {
        }

        public static void ResetId()
        {
            nextId = 0;
        }

        public static int NextId()
        {
            // Post-increment: after ResetId the first call returns 0, the next returns 1, and so
            // on.
            return nextId++;
        }

        public static ColliderMesh BuildCube()
        {
            // Corners 0-3 form the bottom face at y = -0.5 and corners 4-7 the top face at y =
            // 0.5. Each ring runs (-x,-z), (-x,+z), (+x,+z), (+x,-z), which gives a unit cube
            // centred on the origin.
            Vector3 corner0 = new Vector3(-0.5f, -0.5f, -0.5f);
            Vector3 corner1 = new Vector3(-0.5f, -0.5f, 0.5f);
            Vector3 corner2 = new Vector3(0.5f, -0.5f, 0.5f);
            Vector3 corner3 = new Vector3(0.5f, -0.5f, -0.5f);
            Vector3 corner4 = new Vector3(-0.5f, 0.5f, -0.5f);
            Vector3 corner5 = new Vector3(-0.5f, 0.5f, 0.5f);
            Vector3 corner6 = new Vector3(0.5f, 0.5f, 0.5f);
            Vector3 corner7 = new Vector3(0.5f, 0.5f, -0.5f);

            return BuildCube(corner0, corner1, corner2, corner3, corner4, corner5, corner6, corner7);
        }

        public static ColliderMesh BuildCube(Vector3 corner0, Vector3 corner1, Vector3 corner2, Vector3 corner3, Vector3 corner4, Vector3 corner5, Vector3 corner6, Vector3 corner7)
        {
            Vector3[] vertices = new Vector3[] { corner0, corner1, corner2, corner3, corner4, corner5, corner6, corner7 };
            // The top ring reuses the bottom ring's UVs index for index, so corner4 maps like
            // corner0, corner5 like corner1, and so on.
            Vector2[] uvs = new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f), new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) };
            // The 36 indices make 12 triangles, two per face, over the eight shared corners. For
            // example, 6,1,2 and 6,5,1 cover the +z face made of corners 1, 2, 5 and 6. The
            // winding depends on the corners arriving in the order above.
            int[] triangles = new int[] { 6, 1, 2, 6, 5, 1, 7, 2, 3, 7, 6, 2, 4, 3, 0, 4, 7, 3, 5, 0, 1, 5, 4, 0, 2, 0, 3, 2, 1, 0, 5, 7, 4, 5, 6, 7 };
            ColliderMesh mesh = new ColliderMesh(vertices, triangles, NextId());
            // The same UV set is copied into both the R7609801FC50480D19ADAB17ED6039F0C and
            // RF6CC9DF79483106BDCF13721DA5C95BA arrays, and each copy takes its length from the
            // destination array.
            Array.Copy(uvs, mesh.R7609801FC50480D19ADAB17ED6039F0C, mesh.R7609801FC50480D19ADAB17ED6039F0C.Length);
            Array.Copy(uvs, mesh.RF6CC9DF79483106BDCF13721DA5C95BA, mesh.RF6CC9DF79483106BDCF13721DA5C95BA.Length);

            return mesh;
        }

        public static ColliderMesh BuildQuad()
        {
            // A flat square on y = 0 spanning -0.5 to 0.5 in x and z, with its corners in the same
            // order as the cube's bottom ring.
            Vector3 corner0 = new Vector3(-0.5f, 0f, -0.5f);
            Vector3 corner1 = new Vector3(-0.5f, 0f, 0.5f);
            Vector3 corner2 = new Vector3(0.5f, 0f, 0.5f);
            Vector3 corner3 = new Vector3(0.5f, 0f, -0.5f);
            Vector3[] vertices = new Vector3[] { corner0, corner1, corner2, corner3 };
            Vector2[] uvs = new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) };
            // Two triangles split the square along the diagonal from corner1 to corner3.
            int[] triangles = new int[] { 1, 3, 0, 1, 2, 3 };
            ColliderMesh mesh = new ColliderMesh(vertices, triangles, NextId());
            Array.Copy(uvs, mesh.R7609801FC50480D19ADAB17ED6039F0C, mesh.R7609801FC50480D19ADAB17ED6039F0C.Length);
            Array.Copy(uvs, mesh.RF6CC9DF79483106BDCF13721DA5C95BA, mesh.RF6CC9DF79483106BDCF13721DA5C95BA.Length);

            return mesh;
        }

        public static List<ColliderMesh> SplitMeshes(List<ColliderMesh> meshes)
        {
            // Parallel accumulators grow together, so every per-vertex list stays aligned with
            // vertices at the same index.
            List<ColliderMesh> chunks = new List<ColliderMesh>();
            List<Vector3> vertices = new List<Vector3>();
            List<int> triangles = new List<int>();
            List<Vector2> uvs1 = new List<Vector2>();
            List<Vector2> uvs2 = new List<Vector2>();
            List<bool> areas = new List<bool>();
            List<int> areaTags = new List<int>();
            for (int i = 0; i < meshes.Count; i++)
            {
                // A new chunk starts when adding this mesh would push the running vertex count
                // past 65534. Only the running total is tested, so a single mesh with more
                // vertices than that still goes whole into one chunk.
                if (vertices.Count + meshes[i].R2A6A354B820EFA3C57FEC9ACE66F8431.Length > 65534)
                {
                    // Merged chunks get id -1 rather than an id from NextId, and they take every
                    // accumulated list as an array.
                    ColliderMesh chunk = new ColliderMesh(vertices.ToArray(), triangles.ToArray(), -1)
                    {
                        R7609801FC50480D19ADAB17ED6039F0C = uvs1.ToArray(),
                        RF6CC9DF79483106BDCF13721DA5C95BA = uvs2.ToArray(),
                        R9FAC74AD01BE7092329C6259BE11B23B = areas.ToArray(),
                        R6131EBBC9ACBC92169FE48E5FAB9A3B5 = areaTags.ToArray()
                    };
                    chunks.Add(chunk);
                    vertices.Clear();
                    triangles.Clear();
                    uvs1.Clear();
                    uvs2.Clear();
                    areas.Clear();
                    areaTags.Clear();
                }
                for (int j = 0; j < meshes[i].RE7EADE4DB3DCF663F5A97F6284D1F421.Length; j++)
                {
                    // Indices are shifted by the vertex count before this mesh's vertices are
                    // appended, so they point into the merged array. For example, with 8 vertices
                    // already collected, index 0 becomes 8; appending the vertices first would
                    // shift the indices by the wrong amount.
                    triangles.Add(vertices.Count + meshes[i].RE7EADE4DB3DCF663F5A97F6284D1F421[j]);
                }
                vertices.AddRange(meshes[i].R2A6A354B820EFA3C57FEC9ACE66F8431);
                uvs1.AddRange(meshes[i].R7609801FC50480D19ADAB17ED6039F0C);
                uvs2.AddRange(meshes[i].RF6CC9DF79483106BDCF13721DA5C95BA);
                areas.AddRange(meshes[i].R9FAC74AD01BE7092329C6259BE11B23B);
                areaTags.AddRange(meshes[i].R6131EBBC9ACBC92169FE48E5FAB9A3B5);
            }
            // Flushes the remainder. With an empty input list no chunk is added and an empty list
            // is returned.
            if (vertices.Count > 0)
            {
                ColliderMesh chunk = new ColliderMesh(vertices.ToArray(), triangles.ToArray(), -1)
                {
                    R7609801FC50480D19ADAB17ED6039F0C = uvs1.ToArray(),
                    RF6CC9DF79483106BDCF13721DA5C95BA = uvs2.ToArray(),
                    R9FAC74AD01BE7092329C6259BE11B23B = areas.ToArray(),
                    R6131EBBC9ACBC92169FE48E5FAB9A3B5 = areaTags.ToArray()
                };
                chunks.Add(chunk);
            }

            return chunks;
        }

        /// <summary>
        /// Builds one child object per mesh under a new root. walkable is passed through to each
        /// mesh's conversion before rendering.
        /// </summary>
        public static GameObject CreateMeshObject(List<ColliderMesh> meshes, bool walkable, string name)
        {
            List<ColliderMesh> filtered = new List<ColliderMesh>();
            for (int i = 0; i < meshes.Count; i++)
            {
                filtered.Add(meshes[i].RF0690799B54EA248505CFFAB150CF0FA(walkable));
            }

            // Every mesh is converted before any scene object is created.
            GameObject root = new GameObject(name);
            for (int i = 0; i < filtered.Count; i++)
            {
                GameObject child = new GameObject("SubMesh")
                {
                    transform = { parent = root.transform }
                };
                MeshFilter meshFilter = child.AddComponent<MeshFilter>();
                // Each child's mesh is built from its converted ColliderMesh with the argument
                // 0.01.
                meshFilter.sharedMesh = filtered[i].R3D3DFA1A4B46E47E9F8760C23DEA3A9C(0.01f);
                MeshRenderer meshRenderer = child.AddComponent<MeshRenderer>();
                meshRenderer.castShadows = false;
                meshRenderer.receiveShadows = false;
                // Each child gets a new Material built from this inline shader source, which
                // exposes the _MainColor property set just below.
                meshRenderer.sharedMaterial = new Material("Shader \"RAIN/connecttransshader\"\r\n                {\r\n                    Properties\r\n                    {\r\n                        _MainColor (\"Main Color\", Color) = (1, 1, 1, 1)\r\n                    }\r\n                    SubShader\r\n                    {\r\n                        Pass\r\n                        {\r\n                            Color [_MainColor]\r\n                        }\r\n                    }\r\n                    FallBack \"Diffuse\"\r\n                }");
                if (walkable)
                {
                    meshRenderer.sharedMaterial.SetColor("_MainColor", Color.white);
                }
                else
                {
                    meshRenderer.sharedMaterial.SetColor("_MainColor", Color.white);
                }
            }

            return root;
        }

        /// <summary>
        /// Builds one child object per mesh under a new root, every triangle kept, with a material
        /// showing the texture found at texturePath.
        /// </summary>
        public static GameObject CreateTexturedMesh(List<ColliderMesh> meshes, string name, string texturePath)
        {
            GameObject root = new GameObject(name);
            for (int i = 0; i < meshes.Count; i++)
            {
                GameObject child = new GameObject("SubMesh")
                {
                    transform = { parent = root.transform }
                };
                child.AddComponent<MeshFilter>().sharedMesh = meshes[i].R3D3DFA1A4B46E47E9F8760C23DEA3A9C(0.01f);
                MeshRenderer meshRenderer = child.AddComponent<MeshRenderer>();
                meshRenderer.castShadows = false;
                meshRenderer.receiveShadows = false;
                // Shader.Find looks up the Diffuse shader by name, and each child gets its own
                // Material instance.
                meshRenderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
                // Resources.Load runs once per child for the same path. If nothing is found there,
                // it returns null and the material has no main texture.
                meshRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load(texturePath, typeof(Texture2D));
            }

            return root;
        }
    }
}
