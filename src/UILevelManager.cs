/*
 * Lazily created singleton holding the preview and level collections that the level-select UI
 * reads.
 */
using System.Xml.Serialization;
using UnityEngine;

public class UILevelManager : MonoBehaviour
{
    [HideInInspector]
    public PreviewCollectionContainer pCollection;

    [HideInInspector]
    public LevelCollectionContainer lCollection;

    private static UILevelManager _instance = null;
    public static UILevelManager instance
    {
        get
        {
            // On first access, a GameObject named ui_levelManager is created and both collections
            // are loaded from prefabs. A UILevelManager placed in a scene is not stored in
            // _instance, so access still builds its own.
            if (_instance == null)
            {
                GameObject go = new GameObject("ui_levelManager");
                _instance = go.AddComponent<UILevelManager>();
                _instance.pCollection = PreviewCollectionContainer.LoadByPrefab();
                _instance.lCollection = LevelCollectionContainer.LoadByPrefab();
            }
            return _instance;
        }
    }
}
