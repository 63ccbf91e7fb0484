using UnityEngine;

/// <summary>
/// Ячейка уровня: тип, объект на ней и её координаты
/// </summary>
public class Cell {
	public int Type;
	public int OldType;
	public GameObject Obj;
	public GameObject CrObj;
	public Vector2 Pos;
}
