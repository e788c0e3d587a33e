// Stand-in for the Unity engine's Renderer, MeshRenderer, and SkinnedMeshRenderer, written for this project: they keep materials and sorting, and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material sharedMaterial;

		// Reading material gives this renderer its own copy of the shared one, made once.
		public Material material
		{
			get
			{
				if (sharedMaterial == null)
					sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
				if (sharedMaterial.owner != this)
				{
					sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					sharedMaterial.owner = this;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		internal virtual Bounds localBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }

		// The local bounds' corners carried into world space, boxed again.
		public Bounds bounds
		{
			get
			{
				Bounds local = localBounds;
				Vector3 min = Vector3.zero, max = Vector3.zero;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = local.min;
					if ((i & 1) != 0) corner.x = local.max.x;
					if ((i & 2) != 0) corner.y = local.max.y;
					if ((i & 4) != 0) corner.z = local.max.z;
					Vector3 p = transform.TransformPoint(corner);
					min = i == 0 ? p : Vector3.Min(min, p);
					max = i == 0 ? p : Vector3.Max(max, p);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
		internal override Bounds localBounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				return filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : base.localBounds;
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;

		internal override Bounds localBounds { get { return sharedMesh != null ? sharedMesh.bounds : base.localBounds; } }
	}
}
