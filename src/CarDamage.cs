using UnityEngine;

public class CarDamage : MonoBehaviour 
{
	// Dents child meshes: vertices within radius of a point move along impact, less with distance.
	public void ExternalCollision(Vector3 impact, Vector3[] points, Vector3 direction, float radius, int n)
	{
		if(radius <= 0) return;
		foreach(MeshFilter mf in GetComponentsInChildren<MeshFilter>())
		{
			Vector3[] verts = mf.mesh.vertices;
			Vector3 local = mf.transform.InverseTransformDirection(impact);
			for(int i = 0; i < verts.Length; ++i)
			{
				Vector3 w = mf.transform.TransformPoint(verts[i]);
				foreach(Vector3 p in points)
				{
					float d = Vector3.Distance(w, p);
					if(d < radius) verts[i] += local * (1 - d / radius);
				}
			}
			mf.mesh.vertices = verts;
		}
	}
}
