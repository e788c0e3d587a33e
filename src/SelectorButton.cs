using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level button that shows successSprite once its level is completed and loads that level on
/// request.
/// </summary>
public class SelectorButton : MonoBehaviour
{
    public Sprite successSprite;
    public Sprite defaultLevelSprite;
    protected Sprite defaultSprite;
    protected Image image;


    [SerializeField]
    private bool _success;

    [SerializeField]
    private LevelCollectionLevel _level = null;

    private Sprite _levelSprite;

    /// <summary>
    /// Only a change to true swaps to the success sprite. Setting it to false keeps the current
    /// image until OnEnable runs again.
    /// </summary>
    public bool success
    {
        get { return _success; }
        set { // If the success variable is changed
            if (value != _success)
            {
                _success = value;
                if (_success)
                {
                    SwapButtonSprite();
                }
            }
        }
    }

    // GET: Return the _levelSprite if it's valid, otherwise return the defaultLevelSprite
    // SET: Previously done in Awake(), but that meant the button only got
    // it's levelsprite change if the whole level select UI got reloaded
    // (and Awake is called again)
    public Sprite levelSprite
    {
        get { return _levelSprite == null ? defaultLevelSprite : _levelSprite; }
        set { _levelSprite = value; }
    }

    /// <summary>
    /// Setting the level also looks up its preview sprite by GUID, so value must not be null.
    /// </summary>
    public LevelCollectionLevel level {
        set { _level = value;
            levelSprite = UILevelManager.instance.pCollection.GetSpriteByGUID(value.guid);
        }
        get {
            return _level;
        }
    }

    /// <summary>
    /// Reads and toggles the Image on child 1. With fewer than two children or no Image there, it
    /// reads false and setting does nothing.
    /// </summary>
    public bool hasMindimage
    {
        get { return transform.childCount > 1 ? (transform.GetChild(1).GetComponent<Image>() ? transform.GetChild(1).GetComponent<Image>().enabled : false) : false; }
        set { if (transform.childCount > 1) if (transform.GetChild(1).GetComponent<Image>()) transform.GetChild(1).GetComponent<Image>().enabled = value; }
    }

    //cache the image and its default sprite
    protected virtual void Awake()
    {
        image = GetComponent<Image>();

        //remember default sprite
        defaultSprite = image.sprite;
    }

    // set the button to the previously saved state
    protected virtual void OnEnable()
    {
        if (success)
        {
            SwapButtonSprite();
        }
        else
        {
            SwapButtonSprite(defaultSprite);
        }
    }

    /// <summary>
    /// Loads a level.
    /// </summary>
    /// <param name="callbackSuccess">Called if the level is loaded successfully</param>
    /// <param name="callbackFail">Called if the level is not loaded successfully</param>
    public virtual void LoadLevel(System.Action callbackSuccess = null, System.Action callbackFail = null)
    {
        // A level with a null name cannot be loaded, so only the fail callback runs. The success
        // callback runs before the music and scene load start.
        if (level.name != null)
        {
            if (callbackSuccess != null)
            {
                callbackSuccess();
            }

            AudioManager.Instance().PlayMusic();
            MenuActivator.CloseMenu(false);

            SceneLoader.Loader.Load(level.id, Lighting2D.ReInitialize);
        }
        else if (callbackFail != null)
        {
            callbackFail();
        }
    }

    /// <summary>
    /// A null sprite falls back to successSprite. If that is also null, the image is left as it is.
    /// </summary>
    public void SwapButtonSprite(Sprite sprite = null)
    {
        if (sprite == null)
            sprite = successSprite;

        if (sprite != null)
        {
            image.sprite = sprite;
        }
    }
}
