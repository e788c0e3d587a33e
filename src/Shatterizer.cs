/*
 * Drives a shader-based shatter effect over the renderers of added objects. New creates a host
 * GameObject with defaults, and AddObject gathers renderers and splits their meshes into separate
 * triangles. Run gives the renderers material copies and pushes the shatter parameters. Update
 * then grows the radius for Destroy or shrinks it for Create each frame. Finish turns the shader
 * keyword off, invokes the callback and destroys the host, so each instance runs once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class Shatterizer : MonoBehaviour
{
	public enum ShatterMode
	{
		Destroy,
		Create,
		Permanent,
		AngerSpot,
	}

	/// <summary>
	/// copiedMaterials maps both an original material and its copy to the copy, so renderers
	/// sharing a material share one copy.
	/// </summary>
	private List<Renderer> meshes;
	private Dictionary<Material, Material> copiedMaterials;
	private bool                           isActive;

	/// <summary>
	/// Static across instances so each mesh is split only once; it is cleared when the last
	/// Shatterizer is destroyed.
	/// </summary>
	private static HashSet<Mesh> preparedMeshes = new HashSet<Mesh>();

	public ShatterMode mode = ShatterMode.Destroy;
    public Vector3     origin;
	public float       strength;
	public float       radius;
	public float       alphaFalloffFactor;
	public float		rotationFactor = 0.5f;
	public float		rotationSpeed = 0.2f;
	public float       speed;
	public Action      callback;

	public static Shatterizer New( ShatterMode shatterMode )
	{
		GameObject go      = new GameObject( "ShatterEffect" );
		Shatterizer shaty  = go.AddComponent<Shatterizer>();
		shaty.mode                 = shatterMode;
		shaty.origin               = Vector3.zero;
		shaty.strength             = 9f;
		shaty.alphaFalloffFactor   = 1f;
		shaty.speed                = 20f;
		// Create starts fully shattered at radius 60 and shrinks; other modes start at 0.
		if ( shatterMode == ShatterMode.Create )
		{
			shaty.radius           = 60f;
		}
		else
		{
			shaty.radius           = 0f;
		}
		shaty.callback             = null;
		shaty.meshes               = new List<Renderer>();
		shaty.copiedMaterials      = new Dictionary<Material, Material>();
		shaty.isActive             = false;
		return shaty;
	}

	public void AddObject( GameObject obj )
	{


		// Renderers are added without de-duplication, so adding an object twice lists its
		// renderers twice.
		if ( obj.GetComponentInChildren<MeshRenderer>() != null )
		{
			meshes.AddRange( obj.GetComponentsInChildren<MeshRenderer>() );

			foreach ( MeshFilter mf in obj.GetComponentsInChildren<MeshFilter>() )
			{
				if (!preparedMeshes.Contains(mf.mesh))
				{//Don't a mesh we have already done.
                    MeshFactory.SplitIntoIndividualTriangles(mf.mesh, true);
					preparedMeshes.Add(mf.mesh);
				}
			}
		}
		if ( obj.GetComponentInChildren<SkinnedMeshRenderer>() != null )
		{
			meshes.AddRange( obj.GetComponentsInChildren<SkinnedMeshRenderer>() );

			foreach ( MeshFilter mf in obj.GetComponentsInChildren<MeshFilter>() )
			{
				if (!preparedMeshes.Contains(mf.mesh))
				{//Don't a mesh we have already done.
                    MeshFactory.SplitIntoIndividualTrianglesSkinnedMesh(mf.mesh, true);
					preparedMeshes.Add(mf.mesh);

					// Points the skinned renderer at the freshly split mesh.
					mf.gameObject.GetComponent<SkinnedMeshRenderer>().sharedMesh = mf.mesh;
				}
			}
		}

	}

	public void AddObjects( IEnumerable<GameObject> objects )
	{
		foreach ( GameObject obj in objects )
		{
			AddObject( obj );
		}
	}

	public void RemoveNull()
	{
		meshes.RemoveAll( x => x == null );
	}

	public void Run()
	{
		// Without a manager or in an anger level, each renderer gets its own material instance
		// through Unity's material getter.
		if ( LevelManager.Instance() == null || LevelManager.Instance().IsAngerLevel() )
		{
			foreach ( Renderer r in meshes )
			{
				r.material = r.material;
			}
		}
		else
		{
			foreach ( Renderer r in meshes )
			{
				Material copiedMaterial;
				// A missing entry leaves copiedMaterial null, which leads to a new copy.
				copiedMaterials.TryGetValue( r.sharedMaterial, out copiedMaterial );
				if ( copiedMaterial != null )
				{
					r.sharedMaterial = copiedMaterial;
				}
				else
				{
					Material oldMaterial  = r.sharedMaterial;
					r.material = r.material;
					// Mapping the copy to itself lets a renderer that already holds it reuse it
					// instead of copying again.
					copiedMaterials[oldMaterial]     = r.sharedMaterial;
					copiedMaterials[r.sharedMaterial] = r.sharedMaterial;
				}
			}
		}

		UpdateShatterParameters();

		isActive = true;
	}

	public void Update()
	{
		if ( !isActive )
		{
			return;
		}

		RemoveNull();

		if ( mode == ShatterMode.Create || mode == ShatterMode.Destroy )
		{
			// For example, Destroy at speed 40 with a 0.02 second frame adds 0.8 to the radius,
			// while Create subtracts; the result is clamped to 0 through 60.
			float delta = Time.deltaTime * speed * ( mode == ShatterMode.Destroy ? 1 : -1 );
			radius          = Mathf.Clamp( radius + delta, 0f, 60f );
			foreach ( Renderer r in meshes )
			{
				r.sharedMaterial.SetFloat( "_ShatterFalloffSize", radius );
			}
		}
		else if (mode == ShatterMode.AngerSpot)
		{
			// AngerSpot writes a zero falloff and a far-off shatter position to every material
			// each frame.
			foreach ( Renderer r in meshes )
			{
				r.sharedMaterial.SetFloat( "_ShatterFalloffSize", 0f );
				r.sharedMaterial.SetVector( "_ShatterPosition", new Vector3( -1000f, -1000f, 0.0f ) );
			}
		}

		// Only Destroy and Create end on their own; AngerSpot and Permanent wait for an explicit
		// Finish.
		if ( ( mode == ShatterMode.Destroy && radius > 59.99f) ||
		     ( mode == ShatterMode.Create  && radius < Mathf.Epsilon ) )
		{
			Finish();
		}
	}

	public void Finish()
	{
		// The isActive guard means the callback runs at most once, even when Finish is called
		// repeatedly, as LevelManager's skip handling does.
		if ( !isActive )
		{
			return;
		}

		RemoveNull();

		foreach ( Renderer r in meshes )
		{
			r.sharedMaterial.DisableKeyword( "SHATTER_ON" );
		}

		isActive = false;
		if ( callback != null )
		{
			callback();
		}

		// The callback runs before the host is destroyed, so it can start a new Shatterizer.
		GameObject.DestroyObject( gameObject );
	}

	public void UpdateShatterParameters()
	{
		foreach ( Renderer r in meshes )
		{
			// Null renderers are skipped, since Run calls this without RemoveNull.
			if (r == null )
			{
				continue;
			}
			Material material = r.sharedMaterial;

			material.EnableKeyword( "SHATTER_ON" );

			material.SetVector( "_ShatterPosition", origin );
			material.SetFloat( "_ShatterStrength", strength );
			material.SetFloat( "_ShatterAlphaFalloffFactor", alphaFalloffFactor );
			material.SetFloat( "_ShatterFalloffSize", radius );
			material.SetColor( "_Color", material.color );

		}
	}

	/// <summary>
	/// For each renderer whose bounds overlap the circle, the new origin is taken only if it is
	/// nearer the renderer's center than the current shatter position. For a center at (0,0), a
	/// current position of (5,0) and an origin of (3,0), 9 &lt; 25, so it is replaced.
	/// </summary>
	public void UpdateLocally( CircleCollider2D circle, Vector3 origin, float strength, float radius )
	{
		foreach ( Renderer r in meshes )
		{
			if ( Utilities.DoIntersect( circle, r.bounds ) )
			{
				Material material  = r.sharedMaterial;

				Vector3 diff1    = origin - r.bounds.center;
				Vector3 diff2    = (Vector3)material.GetVector( "_ShatterPosition" ) - r.bounds.center;
				if ( diff1.sqrMagnitude < diff2.sqrMagnitude )
				{
					material.SetVector( "_ShatterPosition", origin );
					material.SetFloat( "_ShatterStrength", strength );
					material.SetFloat( "_ShatterFalloffSize", radius );
					material.SetColor( "_Color", material.color );
				}

			}
		}
	}

	public static void FinishAll()
	{
		Shatterizer[] shatterizers = FindObjectsOfType<Shatterizer>();
		foreach ( Shatterizer shaty in shatterizers )
		{
			shaty.Finish();
		}
	}

	void OnDestroy()
	{
		if ( preparedMeshes != null )
		{
			// Clears the prepared-mesh set when the scene search finds at most one Shatterizer, so
			// later effects split meshes again.
			if ( GameObject.FindObjectsOfType<Shatterizer>().Length <= 1 )
			{
				preparedMeshes.Clear();
			}
		}
	}
}
