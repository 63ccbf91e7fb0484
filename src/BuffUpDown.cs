using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuffUpDown : MonoBehaviour {
	public GameObject Indik;
	public List<float> TimeIndik;
	public List<GameObject> IndikObjects;
	public List<Color> ColorFrom;
	public List<Color> ColorTo;

	/// <summary>
	/// Shows "+N" or "-N" beside a counter; it rises for a second while its colour turns from the
	/// first to the second, then it is removed.
	/// </summary>
	public void AddBuff(int Change, Vector2 AnchorMin, Vector2 AnchorMax, Vector3 Pos, Color From, Color To, int Type) {
		GameObject DestN = (GameObject)Instantiate(Indik, new Vector3(0, 0, 0), Indik.transform.rotation);
		DestN.transform.parent = gameObject.transform;
		DestN.GetComponent<RectTransform>().anchorMin = AnchorMin;
		DestN.GetComponent<RectTransform>().anchorMax = AnchorMax;
		DestN.GetComponent<RectTransform>().anchoredPosition3D = Pos;
		DestN.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		DestN.GetComponent<Text>().text = ((Change > 0) ? "+" : "") + Change.ToString();
		DestN.GetComponent<Text>().color = From;
		IndikObjects.Add(DestN);
		TimeIndik.Add(0);
		ColorFrom.Add(From);
		ColorTo.Add(To);
	}

	void Update () {
		// Real time, as the skill bars count, so slow motion does not hold an indicator.
		float Delta = (Time.timeScale != 0) ? Time.deltaTime / Time.timeScale : Time.deltaTime;
		for (int i = TimeIndik.Count - 1; i >= 0; i--) {
			TimeIndik[i] += Delta;
			IndikObjects[i].GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, 30 * Delta, 0);
			IndikObjects[i].GetComponent<Text>().color = Color.Lerp(ColorFrom[i], ColorTo[i], TimeIndik[i]);
			if (TimeIndik[i] > 1) {
				Destroy(IndikObjects[i]);
				IndikObjects.RemoveAt(i);
				TimeIndik.RemoveAt(i);
				ColorFrom.RemoveAt(i);
				ColorTo.RemoveAt(i);
			}
		}
	}
}
