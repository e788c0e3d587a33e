/*
 * Empty marker component: UILevelMenu finds it among its children and uses its transform as the
 * parent for the chapter selectors it instantiates.
 */
using UnityEngine;

public class UIChapterSelectors : MonoBehaviour {
}
