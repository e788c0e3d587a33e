/*
 * Turns UI Button clicks into a one-shot flag that other code polls through clicked, and calls
 * Exit on an assigned ExitGate at click time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TouchActionButton : MonoBehaviour
{
    UnityEngine.UI.Button btn;

    bool _clicked;
    /// <summary>
    /// Pull that clicked value - resets it after pulling.
    /// </summary>
    public bool clicked
    {
        // Reading clears the flag, so each click is reported at most once.
        get
        {
            var c = _clicked;
            _clicked = false;
            return c;
        }
        set { _clicked = value; }
    }

    public ExitGate exitGate;

    void Awake()
    {
        btn = GetComponent<UnityEngine.UI.Button>();
        btn.onClick.AddListener(Click);
    }

    void Click()
    {
        clicked = true;
        if (exitGate != null)
        {
            exitGate.Exit();
        }
    }
}
