/*
 * Builds a level-select list at Start. For each chapter a prefab copy shows the chapter's name,
 * followed by one button per level, laid out in rows of five, that loads that scene when clicked.
 * A running pos holds the next slot's local position: it moves right by a fifth of the canvas
 * width per button and down 100 per row. Its final depth sets the height of the scroll content.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnButton : MonoBehaviour
{
    public GameObject prefab;
    public GameObject scrollView;
    private LevelCollectionContainer lCollection;
    private GameObject parent;
    private RectTransform canvasTransform;
    private Vector2 pos;


    // Use this for initialization
    void Start()
    {
        pos = new Vector2();
        parent = this.gameObject;
        // The container is added at runtime, and Load must fill chapters before the loop reads
        // them.
        lCollection = parent.AddComponent<LevelCollectionContainer>();
        lCollection.Load();
        canvasTransform = this.gameObject.GetComponent<RectTransform>();

        GameObject obj;
        Text txt;

        foreach (LevelCollectionChapter chapter in lCollection.chapters)
        {
            pos.x = 0;

            #region begin chapter
            obj = Instantiate(prefab);
            obj.transform.SetParent(scrollView.transform, false);

            txt = obj.transform.GetChild(0).GetComponent<Text>();
            txt.text = chapter.displayName;

            obj.transform.localPosition = new Vector3(pos.x, pos.y, 0);
            // The chapter heading takes a row of its own, so its levels start one row lower.
            pos.y -= 100;
            #endregion begin chapter

            foreach (LevelCollectionLevel level in chapter.levels)
            {
                // With a width of 500, buttons sit at x 0, 100, 200, 300 and 400; the sixth
                // reaches 500 and wraps to x 0 one row down.
                if (pos.x >= canvasTransform.sizeDelta.x)
                {
                    pos.x = 0;
                    pos.y -= 100;
                }

                obj = Instantiate(prefab);
                obj.transform.SetParent(scrollView.transform, false);

                RectTransform t = obj.GetComponent<RectTransform>();
                t.sizeDelta = new Vector2(canvasTransform.sizeDelta.x / 5f, 100);

                txt = obj.transform.GetChild(0).GetComponent<Text>();
                txt.text = level.scene.name;

                obj.transform.localPosition = new Vector3(pos.x, pos.y, 0);
                // Copied into a local each pass so every click listener captures its own scene
                // name.
                string name = level.scene.name;
                obj.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    SceneLoader.Loader.Load(name, Lighting2D.ReInitialize);
                });

                pos.x += canvasTransform.sizeDelta.x / 5f;
            }

            // Leaves a gap row after the last level row; the final magnitude of pos.y becomes the
            // content height.
            pos.y -= 100;
        }

       (scrollView.transform as RectTransform).sizeDelta = new Vector2(0, Mathf.Abs(pos.y));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
