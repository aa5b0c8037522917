/// <summary>
/// Shows a full-screen image and counts down three seconds before loading the scene named by
/// next_lvl. With Flag_preload off, Update loads that scene once the countdown reaches zero or any
/// key is held. With it on, Update never loads, and OnGUI shows a loading text until the countdown
/// ends, then a button that clears the flag and loads the scene.
/// </summary>
[System.Serializable]
public class Logo : UnityEngine.MonoBehaviour {
public bool Flag_preload;
public float time;
public UnityEngine.Texture2D logo;
public string next_lvl;
public string next_lvl_online;
public UnityEngine.GUIStyle button;
public UnityEngine.GUIStyle text_;
public float scale;
public float ScW;
public float ScH;
public Logo() {
	time = 3f;
}
public virtual void Start() {
}
public virtual void Update() {
	ScW = UnityEngine.Screen.width;
	ScH = UnityEngine.Screen.height;
	// Sizes are scaled against a 1280-pixel screen height: at 720 pixels scale is 0.5625 and the
	// font becomes 67 after truncation.
	scale = ScH / 1280f;
	text_.fontSize = ((int)(120 * scale));
	time = time - UnityEngine.Time.deltaTime;
	if (!Flag_preload) {
		if (time <= 0 || UnityEngine.Input.anyKey) {
			UnityEngine.Application.LoadLevel(next_lvl);
		}
	}
}
public virtual void OnGUI() {
	UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), logo);
	if (Flag_preload) {
		if (!(time > 0)) {
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 511 * scale * 1.5f / 2, UnityEngine.Screen.height - 300 * scale, 511 * scale * 1.5f, 158 * scale * 1.5f), string.Empty, button)) {
				Flag_preload = false;
				UnityEngine.Application.LoadLevel(next_lvl);
			}
		}
		else {
			UnityEngine.GUI.TextArea(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 511 * scale / 2, 1100 * scale, 511 * scale, 158 * scale), "Loading, please wait.", text_);
		}
	}
}
public virtual void Main() {
}
}
