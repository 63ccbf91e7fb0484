using UnityEngine;

/// <summary>
/// Ячейка карты занятости: 1 - занята клоном, Obj - сам клон
/// </summary>
public class ActiveCell {
	public int Type;
	public GameObject Obj;
}
