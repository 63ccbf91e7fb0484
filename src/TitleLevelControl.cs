/*
 * Animates this RectTransform over three seconds: it slides in from x = -720 while growing
 * vertically, holds at the center at full size, then slides out toward +720 while shrinking, and
 * stops updating once Scalar reaches 1.
 */
using UnityEngine;

public class TitleLevelControl : MonoBehaviour {
	public float Scalar=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Scalar < 1.0f) {
			Scalar += Time.deltaTime/3;
			if (Scalar < 0.2f) {
				// At Scalar 0.1, x is -360 and the y scale is 0.65.
				gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-720 + 720.0f*Scalar*5, 0, 0);
				gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1.0f, 0.3f + 0.7f * (Scalar*5), 1.0f);
			} else {
				if (Scalar > 0.8f) {
					gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (720.0f*(Scalar-0.8f)*5, 0, 0);
					gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1.0f, 0.3f + 0.7f * (1.0f-(Scalar-0.8f)*5), 1.0f);
				} else {
					gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);
					gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				}
			}
		}
	}
}
