/*
 * Shows which key the current layout maps keyCode to, hiding the label whenever that mapping
 * changes and fading it in once fadeDelay seconds have passed since Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIKeyPresenter : MonoBehaviour {
	private Text text;
	private float time;
	private bool triggered;
	private string key;
	private string _key;
	public KeyCode keyCode;
	public float fadeDelay = 1;

	void Start () {
		text = GetComponent<Text>();
		time = Time.time + fadeDelay;
	}
	
	void Update () {
		key = KeyLayoutInspector.current.keys[keyCode].ToString();
		if(key != _key){
			_key = key;
			// The Comma enum name is replaced by the character itself.
			if(key == "Comma"){
				text.text = ",";
			}
			else{
				text.text = key.ToUpper();
			}
			text.canvasRenderer.SetAlpha(0);
			triggered = false;
		}
		if(Time.time > time && !triggered){
			triggered = true;
			text.CrossFadeAlpha(1,1,false);
		}
	}
}
