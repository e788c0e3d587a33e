/*
 * Destroys every object in the list once, waitTime seconds after Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyObject : MonoBehaviour {

    public List<GameObject> gameObjectsToDestroy = new List<GameObject>();
	public float waitTime = 0.1f;
	
	void Start () 
	{ 
		// Invoke finds the method by its string name, so renaming _DestroyGameObject stops it from
		// being called.
		Invoke ("_DestroyGameObject", waitTime);
	}
	
	void _DestroyGameObject() 
	{
        foreach (GameObject g in gameObjectsToDestroy)
        {
            Destroy(g);
        }
	}
	
	void Update () 
	{
		
	}
}
