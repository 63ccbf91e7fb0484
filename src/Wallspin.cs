using UnityEngine;

public class Wallspin : MonoBehaviour {
	public float Sdwig;
	private bool Up=true;
	float Scalar;
	public Vector3 StartPos;
	// Use this for initialization
	void Start () {
		StartPos = transform.position;
		// Sdwig sets the starting phase. Scalar then bounces between 0 and 1 at one unit per
		// second.
		Scalar = Sdwig;
	}
	
	// Update is called once per frame
	void Update () {
		if (Up) {
			Scalar += Time.deltaTime;
		} else {
			Scalar -= Time.deltaTime;
		}
		// The bounds are checked after stepping, so Scalar can pass 0 or 1 by one frame's delta.
		if (Scalar > 1.0f) {
			Up = false;
		}
		if (Scalar < 0.0f) {
			Up = true;
		}
		gameObject.transform.position = StartPos+new Vector3 (0, Scalar , 0);
	}
}
