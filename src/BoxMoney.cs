using UnityEngine;

/// <summary>
/// Ящик с монетой: разбивается тапом, Index - его место в Manager_Game.Mas_Money
/// </summary>
public class BoxMoney : MonoBehaviour {
	public int Index;
}
