using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CreatePlane stores its arguments in static fields that GridCorner, GridUV and GridVertexIndex
/// read, so calls must not overlap.
/// </summary>
public static class MeshFactory
{
	// This will be used to define UV space boundaries (aka, how wide to tile the texture on this plane)
	private static float _meshWidth	= 0;
	private static float _meshHeight 	= 0;

	// How many times to divide the mesh up
	private static int _gridWidth 		= 0;
	private static int _gridHeight 		= 0;

	public static Mesh CreatePlane(float meshWidth, float meshHeight, float desiredGridSize)
	{
		// Example: width 10 with grid size 3 rounds 3.33 to 3 cells. A size under half the grid
		// size rounds to 0 cells, which gives no triangles, and the helpers then divide by zero.
		int gridWidth = Mathf.RoundToInt (meshWidth / desiredGridSize);
		int gridHeight = Mathf.RoundToInt (meshHeight / desiredGridSize);
		
		return CreatePlane (meshWidth, meshHeight, gridWidth, gridHeight);		
	}

	public static Mesh CreatePlane(float meshWidth, float meshHeight, int gridWidth, int gridHeight) 
	{		
		// Assign the global variables. Only required for GridCorner and GridUV :(
		_meshWidth = meshWidth;
		_meshHeight = meshHeight;
		_gridWidth = gridWidth;
		_gridHeight = gridHeight;
		
		// Example: a 2x1 grid has 3*2 = 6 vertices and 2*1*6 = 12 indices.
		int numVertices = (gridWidth + 1) * (gridHeight + 1);
		int numFaceIndicies = gridWidth * gridHeight * 6;
			
		// Create the readonly arrays
		Vector3[] vertices = new Vector3[numVertices];
		Vector2[] uvs = new Vector2[numVertices];	
		int[] faceIndices = new int[numFaceIndicies];
		Vector3[] normals = new Vector3[numVertices];
		
		// Populate the vertex and UV arrays with the correct information
		int v = 0;
			
		// Row-major with x fastest, which is the order GridVertexIndex assumes: y*(gridWidth+1)+x.
		for(int y = 0; y <= gridHeight; y++) 
		{
			for(int x = 0; x <= gridWidth; x++)
			{
				vertices[v] = GridCorner(x, y);
				uvs[v] = GridUV(x, y);
				normals[v] = Vector3.back;
				
				v++;
			}
		}
		
		// Calculate which tris are included in each face index
		v=0;				
		for(int y = 0; y < gridHeight; y++)
		{
			for(int x = 0; x < gridWidth; x++)
			{
				// Two triangles per cell. Both wind clockwise seen from -Z, matching the
				// Vector3.back normals.
				faceIndices[v++] = GridVertexIndex (x, y);
				faceIndices[v++] = GridVertexIndex (x, y + 1);
				faceIndices[v++] = GridVertexIndex (x + 1, y);
				faceIndices[v++] = GridVertexIndex (x + 1, y);
				faceIndices[v++] = GridVertexIndex (x, y + 1);
				faceIndices[v++] = GridVertexIndex (x + 1, y + 1);
			}
		}
				
		// Generate a mesh based on the readonly arrays
		Mesh result = new Mesh
			{ 
				vertices = vertices, 
				uv = uvs, 
				triangles = faceIndices, 
				normals = normals 
			};
			
		return result;
	}
	
	private static Vector3 GridCorner(int x, int y) 
	{
		// Centred on the origin: x runs from -meshWidth/2 to +meshWidth/2.
		return new Vector3 (x * _meshWidth / _gridWidth - _meshWidth * 0.5f, y * _meshHeight / _gridHeight - _meshHeight * 0.5f, 0);
	}
	
	private static Vector2 GridUV(int x, int y)
	{
		return new Vector2 ((float)x / _gridWidth, (float)y / _gridHeight);
	}	
	
	private static int GridVertexIndex(int x, int y)
	{
		return y * (_gridWidth + 1) + x;
	}

	public static void SplitIntoIndividualTriangles(Mesh mesh, bool randomizeNormals = false)
	{
		// The vertex count changes below, so skinned meshes need the variant that also rebuilds
		// boneWeights, one per vertex.
		if(mesh.boneWeights.Length > 0)
		{
			SplitIntoIndividualTrianglesSkinnedMesh(mesh, randomizeNormals);
			return;
		}
	
		// Extract data from the mesh
		Vector3[] old_verticies = mesh.vertices;
		Vector2[] old_uv = mesh.uv;
		Vector3[] old_normals = mesh.normals;
		int[] old_triangles = mesh.triangles;
		
		// Allocate new temporary arrays that have a size based on how many vertices need to be setup
		int new_size = old_triangles.Length;
		
		// One new vertex per index, so no vertex is shared. A quad of 4 vertices and 6 indices
		// becomes 6 vertices.
		Vector3[] new_vertices = new Vector3[new_size];
		Vector2[] new_uv = new Vector2[new_size];
		Vector3[] new_normals = new Vector3[new_size];
		int[] new_triangles = new int[new_size];
		
		for(int i = 0; i < new_size; i++)
		{
			new_vertices[i] = old_verticies[old_triangles[i]];
			new_uv[i] = old_uv[old_triangles[i]];
			new_normals[i] = old_normals[old_triangles[i]];
			new_triangles[i] = i;			
		}
		
		// Optionally, randomize the normals for the triangles
		if(randomizeNormals)
		{
			// Steps by 3 because triangle lists always hold whole triangles. All three corners get
			// one normal.
			for(int i = 0; i < new_size; i+=3)
			{
				new_normals[i] = new_normals[i+1] = new_normals[i+2] = Utilities.RandomNormalVector();
			}
		}
		
		// Write new data back to the mesh
		mesh.vertices = new_vertices;
		// Vertices are assigned first so the new indices, up to new_size-1, are in range when
		// triangles is set.
		mesh.uv = new_uv;
		mesh.normals = new_normals;
		mesh.triangles = new_triangles;
	}
	
	public static void SplitIntoIndividualTrianglesSkinnedMesh(Mesh mesh, bool randomizeNormals = false)
	{
		// Extract data from the mesh
		Vector3[] old_verticies = mesh.vertices;
		Vector2[] old_uv = mesh.uv;
		Vector3[] old_normals = mesh.normals;
		int[] old_triangles = mesh.triangles;
		BoneWeight[] old_boneweights = mesh.boneWeights;
		
		// Allocate new temporary arrays that have a size based on how many vertices need to be setup
		int new_size = old_triangles.Length;
		
		Vector3[] new_vertices = new Vector3[new_size];
		Vector2[] new_uv = new Vector2[new_size];
		Vector3[] new_normals = new Vector3[new_size];
		int[] new_triangles = new int[new_size];
		BoneWeight[] new_boneweights = new BoneWeight[new_size];
		
		for(int i = 0; i < new_size; i++)
		{
			new_vertices[i] = old_verticies[old_triangles[i]];
			new_uv[i] = old_uv[old_triangles[i]];
			new_normals[i] = old_normals[old_triangles[i]];
			new_triangles[i] = i;			
			new_boneweights[i] = old_boneweights[old_triangles[i]];
		}
		
		// Optionally, randomize the normals for the triangles
		if(randomizeNormals)
		{
			for(int i = 0; i < new_size; i+=3)
			{
				new_normals[i] = new_normals[i+1] = new_normals[i+2] = Utilities.RandomNormalVector();
			}
		}
		
		// Write new data back to the mesh
		mesh.vertices = new_vertices;
		mesh.uv = new_uv;
		mesh.normals = new_normals;
		mesh.triangles = new_triangles;
		mesh.boneWeights = new_boneweights;
	}
	
	public static void CombineSpikes()
	{
		GameObject newMesh = new GameObject ("Batched Spikes");
		MeshRenderer renderer = newMesh.AddComponent<MeshRenderer>();
		MeshFilter filter = newMesh.AddComponent<MeshFilter> ();

		List<CombineInstance> combine = new List<CombineInstance>();
		
		bool hasMaterial = false;

		// Only objects named exactly "dyn_spikes" are batched. Only their "SM_env_plane" child is
		// hidden, so the tagged object itself stays active.
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("DeathTrigger"))
		{
			if(obj.name != "dyn_spikes")
				continue;
			
			// Assume the material is the same. Would need to change this code to also
			// combine material elements on different submeshes of the combined model			
			if(!hasMaterial)
			{
				renderer.sharedMaterial = obj.GetComponentInChildren<MeshRenderer>().sharedMaterial; 
			}
			
			CombineInstance temp = new CombineInstance();
			temp.mesh = obj.GetComponentInChildren<MeshFilter>().sharedMesh;
			temp.transform = obj.GetComponentInChildren<MeshFilter>().transform.localToWorldMatrix;
			// The world matrix is baked into the combined mesh, which sits on a new object at the
			// origin, so spikes keep their world positions.
			combine.Add(temp);

			// Hide old spikes
			obj.transform.Find("SM_env_plane").gameObject.SetActive(false);
		}

		filter.mesh = new Mesh();
		// true merges everything into one submesh, so the single material above covers all spikes.
		// With no matches, the mesh is empty.
		filter.mesh.CombineMeshes(combine.ToArray(),true);
	}
}
