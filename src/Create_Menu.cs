using UnityEngine;

/// <summary>
/// Меню конца раунда: вырастает из малого размера, затем по одной показывает заработанные звезды
/// </summary>
public class Create_Menu : MonoBehaviour {
	public float Scalar;
	public float Scalar2;
	public int CountStars;
	public int CountMoney;
	public int MaxCountMoney;

	public void BeginStars () {
		Scalar2 = 0;
		ShowStars (0);
	}

	public void EndStars () {
		Scalar2 = CountStars;
		ShowStars (0);
	}

	void ShowStars (int Count) {
		for (int i = 1; i < 4; i++) {
			gameObject.transform.FindChild ("Star" + i.ToString ()).gameObject.SetActive (i <= Count);
		}
	}

	void Update () {
		// Counted in real time, so a round won in slow motion opens its menu as fast as any other.
		float Delta = (Time.timeScale != 0) ? Time.deltaTime / Time.timeScale : Time.deltaTime;
		if (Scalar < 1) {
			// The menu grows from 0.01 to full size in a quarter of a second.
			Scalar += Delta * 4;
			if (Scalar > 1) {
				Scalar = 1;
			}
			gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (0.01f + 0.99f * Scalar, 0.01f + 0.99f * Scalar, 0.01f + 0.99f * Scalar);
			return;
		}
		// Then one star every half second, up to CountStars.
		if (Scalar2 < CountStars) {
			Scalar2 += Delta * 2;
			ShowStars (Mathf.Min ((int)Scalar2, CountStars));
		}
	}
}
