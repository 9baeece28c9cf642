using UnityEngine;
using UnityEngine.UI;

public class SNSceneSplash : SNSceneBase {
	public Image background;

	void Start() {
	}

	void Update() {
		// Moves to the title scene once the splash background is almost fully opaque; the fade
		// itself is driven from outside this script.
		if (this.background.color.a >= 0.95) {
			Application.LoadLevel ("SOA_Title");
		}
	}
}
