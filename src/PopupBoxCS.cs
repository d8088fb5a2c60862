using UnityEngine;

/// <summary>
/// Tutorial pop-up: shows a title, a text and its buttons until the first one ("OK") is clicked.
/// An empty caption means no second button.
/// </summary>
public class PopupBoxCS : MonoBehaviour {
	public Texture buttonTexture;
	public bool visible = false;
	string title, text, button1, button2;

	public void Show (string title, string text, string button1, string button2) {
		this.title = title;
		this.text = text;
		this.button1 = button1;
		this.button2 = button2;
		visible = true;
	}

	void OnGUI () {
		if (!visible) return;
		GUIStyle sty = new GUIStyle();
		sty.normal.textColor = Color.white;
		sty.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(Screen.width / 4, Screen.height / 4, Screen.width / 2, 60), title, sty);
		GUI.Label(new Rect(Screen.width / 4, Screen.height / 4 + 60, Screen.width / 2, 160), text, sty);
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 4 + 240, 200, 60), buttonTexture, GUI.skin.label)) {
			visible = false;
		}
		GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 4 + 240, 200, 60), button1, sty);
		if (button2 != "") {
			if (GUI.Button(new Rect(Screen.width / 2 + 120, Screen.height / 4 + 240, 200, 60), buttonTexture, GUI.skin.label)) {
				visible = false;
			}
			GUI.Label(new Rect(Screen.width / 2 + 120, Screen.height / 4 + 240, 200, 60), button2, sty);
		}
	}
}
