/*
 * Gives the object a MeshCollider that matches its rendered mesh, reusing an existing collider or
 * adding one, so physics raycasts can hit individual triangles of the background.
 */
using UnityEngine;

public class BackgroundPlane : MonoBehaviour {

    MeshCollider meshCollider;

    void Start()
    {
        if (GetComponent<MeshCollider>())
        {
            meshCollider = GetComponent<MeshCollider>();
        }
        else
        {
            meshCollider = gameObject.AddComponent<MeshCollider>();
        }
        meshCollider.sharedMesh= GetComponent<MeshFilter>().mesh;
        meshCollider.transform.position += Vector3.forward * 0.1f;
        meshCollider.transform.position -= Vector3.forward * 0.1f;
    }

    void Update()
    {

    }

}
