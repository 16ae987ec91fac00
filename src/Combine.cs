/*
 * Merges the meshes of every MeshFilter on this object and its children into one world-space mesh
 * on this object's MeshFilter at Start, and deactivates the source objects.
 */
using UnityEngine;

[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]
public class Combine : MonoBehaviour 
{
	void Start () 
	{
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter> ();
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		int index = 0;
		print (meshFilters.Length);
		while (index < meshFilters.Length) 
		{
			combine [index].mesh = meshFilters [index].sharedMesh;
			combine [index].transform = meshFilters [index].transform.localToWorldMatrix;
			meshFilters [index].gameObject.SetActive (false);

			index++;
		}    
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		// GetComponentsInChildren includes this object's own filter, so the loop deactivated it
		// too.
		transform.gameObject.SetActive (true);
	}
}
