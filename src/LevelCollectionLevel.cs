using System;
using UnityEngine;

/// <summary>
/// This class is a class for a level that can be played from the campaign
/// </summary>
[Serializable]
public class LevelCollectionLevel {
	public UnityEngine.Object scene;
	[SerializeField]
	private string _guid;
	[SerializeField]
	private string _name;
	public int id = -1;
	public LevelCollectionLevel ()
	{
		this.scene = null;
		this.guid = null;
	}
	public string guid {
		get {
			return _guid;
		}
		set {
			_guid = value;
		}
	}
	public string name{
		get{
			// While a scene is set, its name overrides and refreshes the stored name. Without one,
			// the last stored name is returned.
			var currentScene = scene;
			if(currentScene == null){
				return _name;
			}else{
				_name = currentScene.name;
				return _name;
			}
		} set {
          _name = value;
		}
	}
	/// <summary>
	/// A shallow copy: the scene reference is shared. name is read through the getter, so it
	/// carries the scene's current name.
	/// </summary>
	public LevelCollectionLevel Clone(){
		return new LevelCollectionLevel(){
			scene = scene,
			guid = guid,
			name = name,
			id = id
		};
	}
}
