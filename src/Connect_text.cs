/// <summary>
/// Animates a "Connect" label: every half second of frame time adds one dot, and the fifth dot
/// clears them, so zero to four dots show.
/// </summary>
[System.Serializable]
public class Connect_text : UnityEngine.MonoBehaviour {
public float speed;
public string text_dot;
public int count;
public Connect_text() {
	text_dot = string.Empty;
}
public virtual void Update() {
	speed = speed + UnityEngine.Time.deltaTime;
	if (speed > 0.5f) {
		text_dot = text_dot + ".";
		count++;
		speed = 0;
	}
	if (count > 4) {
		text_dot = string.Empty;
		count = 0;
	}
	this.guiText.text = "Connect" + text_dot;
}
public virtual void Main() {
}
}
