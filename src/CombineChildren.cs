/*
 * Merges the meshes of the enabled MeshFilters under this object, itself included, into one
 * combined mesh per material when the scene starts. Start first groups mesh instances by shared
 * material in a hashtable, with each instance carrying a transform into this object's local space,
 * and hides the source renderers. It then hands each group to MeshCombineUtility.Combine. With a
 * single material it reuses this object's own MeshFilter and MeshRenderer; with several, each
 * material gets a new child object.
 */
using System.Collections;

[UnityEngine.AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : UnityEngine.MonoBehaviour {
	
	/// <summary>
	/// Passed unchanged to MeshCombineUtility.Combine for every combined mesh built here.
	/// </summary>
	public bool generateTriangleStrips = true;

	private void  Start () {

		UnityEngine.Component[] filters = GetComponentsInChildren(typeof(UnityEngine.MeshFilter));

		UnityEngine.Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Hashtable materialToMesh = new Hashtable();

		for (int i=0;i<filters.Length;i++)
		{
			UnityEngine.MeshFilter filter = (UnityEngine.MeshFilter)filters[i];
			UnityEngine.Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance;
			instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
						
			// Filters without a renderer, with a disabled renderer or with no mesh are skipped and
			// left untouched.
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				// Maps the child's vertices from world space into this object's local space, so
				// the combined mesh lines up when it is attached here or to a child with an
				// identity local transform.
				instance.transform = myTransform * filter.transform.localToWorldMatrix;


				UnityEngine.Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++)
				{
					// Clamps the material slot to the last submesh: a renderer with 3 materials on
					// a 2-submesh mesh uses submesh 0 for slot 0 and submesh 1 for slots 1 and 2.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null)
					{
						objects.Add(instance);
					}
					else
					{
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m], objects);
					}
				}
				
				// Hides the source renderer so the original and combined geometry are not both
				// drawn.
				curRenderer.enabled = false;
			}
		}
		
		foreach (DictionaryEntry de in materialToMesh)
		{
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

			if (materialToMesh.Count == 1) {//Don't want to create child GameObject if just 1 material
				if (GetComponent(typeof(UnityEngine.MeshFilter)) == null)
					gameObject.AddComponent(typeof(UnityEngine.MeshFilter));
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");
				
				UnityEngine.MeshFilter filter = (UnityEngine.MeshFilter)GetComponent(typeof(UnityEngine.MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				renderer.material = (UnityEngine.Material)de.Key;
				renderer.enabled = true;
			} else {
				// Given an identity local transform because the instance transforms were computed
				// relative to this object.
				UnityEngine.GameObject go = new UnityEngine.GameObject ("Combined mesh");
				go.transform.parent = transform;
				go.transform.localScale = UnityEngine.Vector3.one;
				go.transform.localRotation = UnityEngine.Quaternion.identity;
				go.transform.localPosition = UnityEngine.Vector3.zero;
				go.AddComponent(typeof(UnityEngine.MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (UnityEngine.Material)de.Key;
				UnityEngine.MeshFilter filter = (UnityEngine.MeshFilter)go.GetComponent(typeof(UnityEngine.MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}
		}
	}
}
