[System.Serializable]
public class Loby_fon : UnityEngine.MonoBehaviour {
public UnityEngine.Texture2D logo;
public UnityEngine.Texture2D proces;
public float rotAngle;
public UnityEngine.Vector2 pivotPoint;
public Loby_fon() {
}
public virtual void Start() {
}
public virtual void Update() {
}
public virtual void OnGUI() {
	UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), logo);
	// The angle drops by 50 degrees per second of frame time, on the repaint pass alone, and is
	// never wrapped, so it keeps growing negative while the scene is open.
	if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint) {
		rotAngle = rotAngle - 50 * UnityEngine.Time.deltaTime;
	}
	pivotPoint = new UnityEngine.Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height - 50);
	// RotateAroundPivot changes the GUI matrix only for draws made after it in this call, so the
	// full-screen logo above stays upright. The pivot (width/2, height-50) is the centre of the
	// 50x50 spinner drawn next.
	UnityEngine.GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
	UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 25, UnityEngine.Screen.height - 75, 50, 50), proces);
}
public virtual void Main() {
}
}
