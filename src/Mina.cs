using UnityEngine;

/// <summary>
/// Placed mine that pulses a wave and clears its level cell after 6 s.
/// </summary>
public class Mina : MonoBehaviour {

	GameObject Wave1;
	float Scalar ; //За жизнь волны
	public Vector2 Pos; //С какой позиции появилась
	float Life = 6.0f; //Через сколько время уничтожится(Битым точно самоуничтожится)

	// Use this for initialization
	void Start () {

		Wave1 = gameObject.transform.GetChild (0).gameObject;
	}

	//Функция уничтожения
	public void ToDestroy(){ 

		// The cell is reset to empty (type 0) before the object is destroyed, so the grid never
		// points at a destroyed object.
		Manager_Game.Mas_Level[(int)Pos.x,(int)Pos.y].Type = 0; //Передаем назад пустоту
		Manager_Game.Mas_Level[(int)Pos.x,(int)Pos.y].Obj = null;


		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		// The wave scale cycles from 0 to 1 every third of a second.
		Scalar += Time.deltaTime * 3;
		Life -= Time.deltaTime;

		if (Scalar > 1.0f)
			Scalar = 0.0f;


		if (Life < 0.0f)
			ToDestroy();


		Wave1.transform.localScale = new Vector3(0.015f*Scalar, 0.015f*Scalar, 0.015f*Scalar);


	}
}
