// Stand-in for the Unity engine's Mesh, MeshFilter, BoneWeight and CombineInstance, written for this project: plain mesh data, copied in and out as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's BoneWeight, this struct holds no bone indices or weights.
	/// </summary>
	public struct BoneWeight
	{
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		Vector3[] _normals = new Vector3[0];
		Vector2[] _uv = new Vector2[0];
		Color[] _colors = new Color[0];
		BoneWeight[] _boneWeights = new BoneWeight[0];
		int[] _triangles = new int[0];
		internal MeshFilter owner;

		public Bounds bounds;

		static T[] Copy<T>(T[] source) { return source == null ? new T[0] : (T[])source.Clone(); }

		public Vector3[] vertices { get { return Copy(_vertices); } set { _vertices = Copy(value); RecalculateBounds(); } }
		public Vector3[] normals { get { return Copy(_normals); } set { _normals = Copy(value); } }
		public Vector2[] uv { get { return Copy(_uv); } set { _uv = Copy(value); } }
		public Color[] colors { get { return Copy(_colors); } set { _colors = Copy(value); } }
		public BoneWeight[] boneWeights { get { return Copy(_boneWeights); } set { _boneWeights = Copy(value); } }
		public int[] triangles { get { return Copy(_triangles); } set { _triangles = Copy(value); } }
		public int vertexCount { get { return _vertices.Length; } }

		internal Mesh Clone()
		{
			Mesh copy = new Mesh { _vertices = _vertices, _normals = _normals, _uv = _uv, _colors = _colors, _boneWeights = _boneWeights, _triangles = _triangles, bounds = bounds };
			copy.name = name + " Instance";
			return copy;
		}

		public void Clear()
		{
			_vertices = new Vector3[0]; _normals = new Vector3[0]; _uv = new Vector2[0];
			_colors = new Color[0]; _boneWeights = new BoneWeight[0]; _triangles = new int[0];
			bounds = new Bounds(Vector3.zero, Vector3.zero);
		}

		public void RecalculateBounds()
		{
			if (_vertices.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = _vertices[0], max = _vertices[0];
			foreach (Vector3 v in _vertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		// Appends every instance's vertices, moved by its matrix, into one mesh with one index list.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true)
		{
			// mergeSubMeshes is ignored here, while Unity keeps each instance as its own submesh
			// when it is false; the combined mesh also keeps no colours or bone weights.
			List<Vector3> verts = new List<Vector3>(), norms = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();
			List<int> tris = new List<int>();
			foreach (CombineInstance item in combine)
			{
				if (item.mesh == null)
					continue;
				int start = verts.Count;
				foreach (Vector3 v in item.mesh._vertices)
					verts.Add(item.transform.MultiplyPoint3x4(v));
				foreach (Vector3 n in item.mesh._normals)
					norms.Add(item.transform.MultiplyVector(n).normalized);
				uvs.AddRange(item.mesh._uv);
				foreach (int t in item.mesh._triangles)
					tris.Add(start + t);
			}
			Clear();
			_vertices = verts.ToArray();
			_normals = norms.Count == verts.Count ? norms.ToArray() : new Vector3[0];
			_uv = uvs.Count == verts.Count ? uvs.ToArray() : new Vector2[0];
			_triangles = tris.ToArray();
			RecalculateBounds();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// Reading mesh gives this filter its own copy of the shared mesh, made once.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null)
					sharedMesh = new Mesh();
				if (sharedMesh.owner != this)
				{
					sharedMesh = sharedMesh.Clone();
					sharedMesh.owner = this;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}
}
