/*
 * Moves one piece forward along the level grid one row at a time, blending its world position from
 * the old cell to the new one as Scalar runs from 0 to 1. Terrain is read from
 * Manager_Game.Mas_Level, and occupancy is kept in Manager_Game.Mas_LevelActiv, where the piece
 * marks its cell with Type 1 and itself as Obj. Start registers the piece, Update picks the next
 * move each time the piece rests, and ToDestroyBoom clears the grid and the player list. Reaching
 * the last row switches Update over to UpdateWin.
 */
using UnityEngine;

public class Person : MonoBehaviour {
    public float Scalar;
    public int Dir;
    public int Type_Move = 1;
    public bool Start_Move;
    public float Speed = 1;
    private Vector3 OldCoord;
    public Vector2 OldCoordCell;
    public Vector2 NewCoordCell;
    public Manager_Game M;
    public float MaxSpeed = 8;
    public float DopSpeed = 0;
    public GameObject Pre_DestroyPlayer;
    public GameObject Pre_Boom;
    private float Heath = 10;
    public Texture StandartTex;
    private Vector3 NewPosSdwig;
    private Vector3 OldPosSdwig;
    private Vector3 RealSdwig;
    private Quaternion OldRot;
    private Quaternion DopRot = Quaternion.identity;
    private float RotBody;
    public float ScaleSt = 0.1f;
    public bool ToDie;
    public bool ToWin = false;
    public bool EndLastSh = false;

    public Vector3 XYOld;
    public float CloneScalar;

    /// <summary>
    /// Clamps health to the range 0 to StaticInfo.Max_Heath. ToDie is set only when the sum drops
    /// below zero. For example, 10 plus -1000 gives -990, which becomes 0 and sets ToDie; landing
    /// on exactly 0 does not.
    /// </summary>
    public void UpdateHeath(float ChangeValue) {
        Heath += ChangeValue;
        if (Heath > StaticInfo.Max_Heath) {
            Heath = StaticInfo.Max_Heath;
        }
        if (Heath < 0) {
            Heath = 0;
            ToDie = true;
        }
    }

    /// <summary>
    /// Spawns the debris and the explosion, then frees the old cell, and the target cell only while
    /// this piece holds it: a piece that dies running into another one must not free that one's cell.
    /// </summary>
    public void ToDestroyBoom() {
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(2, 0);
        GameObject DestN = (GameObject)Instantiate(Pre_DestroyPlayer, gameObject.transform.position, Pre_DestroyPlayer.transform.rotation);
        DestN.GetComponent<Fly_DeadPlayer>().OldCoord = gameObject.transform.position;
        DestN.GetComponent<Fly_DeadPlayer>().SpeedPerson = Manager_Game.MaxSpeedFromLevel;
        GameObject DestN2 = (GameObject)Instantiate(Pre_Boom, gameObject.transform.position, Pre_Boom.transform.rotation);
        DestN2.transform.FindChild("Dead").GetComponent<TextMesh>().text = StaticInfo.RusEngText["Dead_Player"];

        Manager_Game.Mas_LevelActiv[(int)OldCoordCell.x, (int)OldCoordCell.y].Obj = null;
        Manager_Game.Mas_LevelActiv[(int)OldCoordCell.x, (int)OldCoordCell.y].Type = 0;
        if (Manager_Game.Mas_LevelActiv[(int)NewCoordCell.x, (int)NewCoordCell.y].Obj == gameObject) {
            Manager_Game.Mas_LevelActiv[(int)NewCoordCell.x, (int)NewCoordCell.y].Obj = null;
            Manager_Game.Mas_LevelActiv[(int)NewCoordCell.x, (int)NewCoordCell.y].Type = 0;
        }
        M.Mas_Player.Remove(gameObject);
        Destroy(gameObject);
    }

    /// <summary>
    /// Only terrain type 1000 matches.
    /// </summary>
    private bool isWillDestroy(int TypeCell) {
        int[] Mass = new int[]{1000};
        for (int i = 0; i < Mass.Length; i++) {
            if (TypeCell == Mass[i]) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Terrain types 0 and 6 can be entered. Update treats type 6 as a cell holding a RotateMoneta
    /// pickup.
    /// </summary>
    public static bool isWillMove(int TypeCell) {
        int[] Mass = new int[]{0, 6};
        for (int i = 0; i < Mass.Length; i++) {
            if (TypeCell == Mass[i]) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checked against occupancy types. A cell holding a piece has Type 1, so it fails and counts
    /// as blocked.
    /// </summary>
    public static bool isWillActivMove(int TypeCell) {
        int[] Mass = new int[]{0, 6};
        for (int i = 0; i < Mass.Length; i++) {
            if (TypeCell == Mass[i]) {
                return true;
            }
        }
        return false;
    }

    void Start () {
        // Cell to world: x = (cell.x - WidthLevel/2)*2, y = 1, z = (cell.y - HeightLevel/2)*2. For
        // example, cell (5,3) with width 10 and height 20 gives (0, 1, -14).
        OldCoord = new Vector3((OldCoordCell.x - Manager_Game.WidthLevel / 2) * 2, 1, (OldCoordCell.y - Manager_Game.HeightLevel / 2) * 2);
        Manager_Game.Mas_LevelActiv[(int)OldCoordCell.x, (int)OldCoordCell.y].Obj = gameObject;
        Manager_Game.Mas_LevelActiv[(int)OldCoordCell.x, (int)OldCoordCell.y].Type = 1;
        OldRot = gameObject.transform.rotation;
        // The piece starts small. Update grows it through ScaleSt.
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
    }

    /// <summary>
    /// After a win, the piece keeps sliding forward with no terrain or occupancy checks. Its speed
    /// ramps up by 0.2 per frame to a cap of 24.
    /// </summary>
    void UpdateWin() {
        if (!Start_Move) {
            Start_Move = true;
            NewCoordCell = OldCoordCell + new Vector2(0, 1);
            // Keeps only the overshoot past the last cell, so 1.07 becomes 0.07 and the motion
            // does not stall.
            Scalar = Scalar - Mathf.Floor(Scalar);
        }
        if (Start_Move) {
            Scalar += Time.deltaTime * Speed;
            if (Speed < 24) {
                Speed += 0.2f;
            }
            else {
                Speed = 24;
            }

            gameObject.transform.position = OldCoord + RealSdwig + (
                new Vector3((NewCoordCell.x - Manager_Game.WidthLevel / 2) * 2, 1, (NewCoordCell.y - Manager_Game.HeightLevel / 2) * 2) - OldCoord
            ) * Scalar;
            
            if (Scalar > 1) {
                Start_Move = false;
                OldCoordCell = NewCoordCell;
                OldCoord = new Vector3((OldCoordCell.x - Manager_Game.WidthLevel / 2) * 2, 1, (OldCoordCell.y - Manager_Game.HeightLevel / 2) * 2);
            }
        }
    }
	
	void Update () {
        if (ToWin) {
            // Cleared on every frame while the win run lasts.
            Manager_Game.Start_Game = false;
            UpdateWin();
            return;
        }
        // Looks eight rows ahead across columns 0 to 14. It starts any MoveCell whose cell type is
        // 7 or 8.
        for (int i = 0; i < 15; i++) {
            if ((int)OldCoordCell.y + 8 < Manager_Game.HeightLevel - 1) {
                if (Manager_Game.Mas_Level[i, (int)OldCoordCell.y + 8].Type == 7) {
                    Manager_Game.Mas_Level[i, (int)OldCoordCell.y + 8].Obj.GetComponent<MoveCell>().Active_Move = true;
                }
                if (Manager_Game.Mas_Level[i, (int)OldCoordCell.y + 8].Type == 8) {
                    Manager_Game.Mas_Level[i, (int)OldCoordCell.y + 8].Obj.GetComponent<MoveCell>().Active_Move = true;
                }
            }
        }
       if (OldCoordCell.y == Manager_Game.HeightLevel - 1) {
            ToWin = true;
            gameObject.transform.FindChild("Sheif").gameObject.SetActive(true);
            M.ToWin();
        }
        RealSdwig = new Vector3(0, 0, 0);
        if (CloneScalar < 1) {
            // Spawn hop: the x offset shrinks toward the cell as CloneScalar rises, and the height
            // follows (-(4c-2)^2+4)*1.5. That gives 0 at c=0, 6 at c=0.5 and 0 at c=1. At 5 per
            // second the hop lasts 0.2 s.
            RealSdwig = new Vector3((1 - CloneScalar) * (XYOld.x - OldCoord.x), (-Mathf.Pow(CloneScalar * 4 - 2, 2) + 4) * 1.5f, 0);
            CloneScalar += Time.deltaTime * 5;
        }
        else {
            if (CloneScalar != 3) {
                CloneScalar = 1;
            }
        }
        if (CloneScalar == 1) {
            gameObject.GetComponent<MeshRenderer>().material = M.matPlayerPlay;
            // 3 marks the hop as done, so the material and the particle rate are set once only.
            CloneScalar = 3;
            gameObject.transform.FindChild("GameObject").gameObject.GetComponent<ParticleSystem>().emissionRate = 30;
        }

        RotBody += Time.deltaTime * 10;
        // A 6-degree tilt about a horizontal axis that turns at 10 rad/s, which makes the piece
        // wobble.
        Quaternion QRot1 = Quaternion.AngleAxis(6, new Vector3(Mathf.Cos(RotBody), 0, Mathf.Sin(RotBody)));
        gameObject.transform.rotation = (DopRot * QRot1) * OldRot;
        DopRot = Quaternion.AngleAxis(0, new Vector3(1, 0, 0));

        if (ScaleSt < 1) {
            // ScaleSt rises from 0.1 at 3 per second and stops being applied once it reaches 1,
            // about 0.3 s later.
            gameObject.transform.localScale = new Vector3(70 * ScaleSt, 70 * ScaleSt, 40 * ScaleSt);
            ScaleSt += Time.deltaTime * 3;
        }
        // The pickup is taken halfway into the move. Setting the terrain to 0 stops it from being
        // counted twice.
        if (Manager_Game.Mas_Level[(int)NewCoordCell.x, (int)NewCoordCell.y].Type == 6 && Scalar > 0.5f) {
            GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(3, 0);
            Manager_Game.Mas_Level[(int)NewCoordCell.x, (int)NewCoordCell.y].Type = 0;
            Manager_Game.Mas_Level[(int)NewCoordCell.x, (int)NewCoordCell.y].Obj.GetComponent<RotateMoneta>().ToDie();
            M.UpdateCountMoney(1);
        }
        
        if (!Start_Move) {
            // The piece is resting on terrain it cannot stand on. Health is driven to 0, and a
            // slow forward move starts at Scalar -0.2, which delays the explosion.
            if (!ToDie && !isWillMove (Manager_Game.Mas_Level[(int)OldCoordCell.x, (int)OldCoordCell.y].Type)) {
                UpdateHeath(-1000);
                Dir = 2;
                Start_Move = true;
                Scalar = -0.2f;
                NewCoordCell = OldCoordCell + new Vector2(0, 1);
                MaxSpeed = 3;

                bool FlagToDestroyBoom = false;
                for (int i = 0; i < M.Mas_Player.Count; i++ ) {
                    // The piece explodes at once only if some other living piece remains.
                    // Otherwise it keeps moving and explodes in the move block once Scalar passes
                    // 0.5.
                    if (M.Mas_Player[i] != gameObject && !M.Mas_Player[i].GetComponent<Person>().ToDie) {
                        FlagToDestroyBoom = true;
                    }
                }
                if (FlagToDestroyBoom) {
                    ToDestroyBoom();
                }
                return;
            }
            if (OldCoordCell.y < Manager_Game.HeightLevel - 1) {
                if (isWillMove(Manager_Game.Mas_Level[(int)OldCoordCell.x, (int)OldCoordCell.y + 1].Type) &&
                    isWillActivMove(Manager_Game.Mas_LevelActiv[(int)OldCoordCell.x, (int)OldCoordCell.y + 1].Type)) {
                    // When the piece is already heading forward, the fractional overshoot and the
                    // speed carry over, so chained steps run without pause. Any other direction
                    // restarts from speed 1.
                    if (Dir != 2) {
                        Speed = 1.0f;
                        Scalar = 0;
                    }
                    else {
                        Scalar = Scalar - Mathf.Floor(Scalar);
                    }
                    Dir = 2;
                    Start_Move = true;
                    NewCoordCell = OldCoordCell + new Vector2(0, 1);
                }
                else {
                    // The next cell is blocked by terrain or by another piece, so the piece dies
                    // in the same way as on bad ground.
                    UpdateHeath(-1000);
                    Dir = 2;
                    Start_Move = true;
                    Scalar = -0.2f;
                    NewCoordCell = OldCoordCell + new Vector2(0, 1);
                    MaxSpeed = 3;

                    bool FlagToDestroyBoom = false;
                    for (int i = 0; i < M.Mas_Player.Count; i++) {
                        if (M.Mas_Player[i] != gameObject && !M.Mas_Player[i].GetComponent<Person>().ToDie) {
                            FlagToDestroyBoom = true;
                        }
                    }
                    if (FlagToDestroyBoom) {
                        ToDestroyBoom();
                    }
                }
            }
        }

        if (Start_Move) {
            Scalar += Time.deltaTime * Speed;
            // Speed rises by 0.2 per frame, not per second, up to MaxSpeed + DopSpeed.
            if (Speed < MaxSpeed + DopSpeed) {
                Speed += 0.2f;
            }
            else {
                Speed = MaxSpeed + DopSpeed;
            }

            if (Scalar > 0.5f && ToDie) {
                ToDestroyBoom();
                return;
            }
            gameObject.transform.position = OldCoord + RealSdwig + (
                new Vector3((NewCoordCell.x - Manager_Game.WidthLevel / 2) * 2, 1, (NewCoordCell.y - Manager_Game.HeightLevel / 2) * 2) - OldCoord) * Scalar;
            
            // The cell is handed over only once the blend passes 1. Until then the piece holds its
            // old cell, and the target cell is checked only as free.
            if (Scalar > 1) {
                Start_Move = false;

                Manager_Game.Mas_LevelActiv[(int)OldCoordCell.x, (int)OldCoordCell.y].Type = 0;
                Manager_Game.Mas_LevelActiv[(int)NewCoordCell.x, (int)NewCoordCell.y].Type = 1;
                Manager_Game.Mas_LevelActiv[(int)OldCoordCell.x, (int)OldCoordCell.y].Obj = null;
                Manager_Game.Mas_LevelActiv[(int)NewCoordCell.x, (int)NewCoordCell.y].Obj = gameObject;

                OldCoordCell = NewCoordCell;
                OldCoord = new Vector3((OldCoordCell.x - Manager_Game.WidthLevel / 2) * 2, 1, (OldCoordCell.y - Manager_Game.HeightLevel / 2) * 2);
            }
        }
	}

    /// <summary>
    /// Returns the current blend fraction between the old and new cell.
    /// </summary>
    public float getScalar() {
        return Scalar;
    }
}
