/*
 * Moves a grid object one cell at a time along x in Manager_Game.Mas_Level: left when MoveDir is
 * false, right (turned 180°) when it is true. When idle and active, it asks Person.isWillMove
 * whether the next cell accepts it. It then interpolates its position over 0.25 s, claiming the
 * new cell halfway through. Cell (x, y) maps to world ((x - WidthLevel/2)*2, 1, (y -
 * HeightLevel/2)*2).
 */
using UnityEngine;

public class MoveCell : MonoBehaviour {

	public bool MoveDir;

	//Для движения
	public float Scalar;
	public int Dir;
	public bool Start_Move;
	Vector3 OldCoord;
	public Vector2 OldCoordCell, NewCoordCell;
	public Manager_Game M;
	public bool Active_Move; //Активен ли он, может он посреди урона летит?
	public bool ToNewCell;
	
	// Use this for initialization
	void Start () {


		// For example, if WidthLevel/2 is 7, cell x 3 gives world x -8.
		OldCoord = new Vector3((OldCoordCell.x - Manager_Game.WidthLevel/2)*2, 1, (OldCoordCell.y - Manager_Game.HeightLevel/2)*2);

		if(MoveDir)
			gameObject.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f) * gameObject.transform.rotation;
	}
	// Update is called once per frame
	void Update () {

		//Куда двигать? Если свободен, то двигаем
		if (!Active_Move)
			return;

		if (!Start_Move) {
			// The x > 0 check keeps the left neighbour index from reaching -1.
			if (!MoveDir && OldCoordCell.x > 0 && Person.isWillMove(Manager_Game.Mas_Level[(int)OldCoordCell.x-1, (int)OldCoordCell.y].Type)) {
				Scalar = 0.0f;
				Dir = 3;
				Start_Move = true;
				NewCoordCell = OldCoordCell + new Vector2(-1, 0);
				ToNewCell = true;
			}

			// The x < 14 check bounds the right neighbour at index 14.
			if (MoveDir && OldCoordCell.x < 14 && Person.isWillMove(Manager_Game.Mas_Level[(int)OldCoordCell.x+1, (int)OldCoordCell.y].Type)) {
				Scalar = 0.0f;
				Dir = 1;
				Start_Move = true;
				NewCoordCell = OldCoordCell + new Vector2(1, 0);
				ToNewCell = true;
			}
		}
		
		if (Start_Move) {
			// Scalar rises 4 per second, so one step takes 0.25 s.
			Scalar += Time.deltaTime * 4 ;
			
			// At the halfway point the grid entry moves once: the old cell becomes empty (type 0),
			// and the new cell gets type 8 going right or 7 going left, with this object.
			if(Scalar > 0.5f && ToNewCell) {
				//Обнуление координат Destroyer
				ToNewCell = false;

				Manager_Game.Mas_Level[(int)OldCoordCell.x, (int)OldCoordCell.y].Type = 0;
				Manager_Game.Mas_Level[(int)NewCoordCell.x, (int)NewCoordCell.y].Type = (MoveDir) ? 8 : 7;

				Manager_Game.Mas_Level[(int)OldCoordCell.x, (int)OldCoordCell.y].Obj = null;
				Manager_Game.Mas_Level[(int)NewCoordCell.x, (int)NewCoordCell.y].Obj = gameObject;
			}

			gameObject.transform.position = OldCoord + (new Vector3((NewCoordCell.x - Manager_Game.WidthLevel/2)*2, 1, (NewCoordCell.y - Manager_Game.HeightLevel/2)*2) - OldCoord) * Scalar;


			//Выбираем если конец
			if (Scalar > 1.0f) {
				// Snaps the logical cell forward; the next frame checks for another free
				// neighbour.
				Start_Move = false;
				OldCoordCell = NewCoordCell;
				OldCoord = new Vector3((OldCoordCell.x - Manager_Game.WidthLevel/2)*2, 1, (OldCoordCell.y - Manager_Game.HeightLevel/2)*2);
				
			}
		}
	}
}
