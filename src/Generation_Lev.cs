/*
 * Builds a level grid and its scene objects from a texture, and removes them again.
 * GetTextureLevel cuts rectangular templates out of two resource textures and stacks randomly
 * chosen ones into a texture 15 pixels wide whose length grows with the level number. Gen takes
 * that texture or a prebuilt one, turns each pixel's red channel into a cell type, spawns the
 * matching objects, merges block cells into combined meshes, and fills static fields on
 * Manager_Game. DestroyGen destroys what Gen created and clears the lists Gen appends to, so it
 * belongs between two calls of Gen.
 */
using UnityEngine;
using System.Collections.Generic;
public class Generation_Lev {
    /// <summary>
    /// One rectangle cut from a template texture. X and Y are its lower-left pixel, Width and
    /// Height are its size, and Mas_Temp holds its pixels in local coordinates.
    /// </summary>
    public class TemplatePic
    {
        public int X, Y, Width, Height;
        public Color[,] Mas_Temp;
        public TemplatePic(int x, int y, int W,int H)
        {
            this.X = x;
            this.Y = y;
            this.Width = W;
            this.Height = H;
            Mas_Temp = new Color[W, H];
        }

        public int GetS()
        {
            return Width * Height;
        }
    }
    /// <summary>
    /// Генерация текстуры левела для обычных компаний и пирамиды
    /// </summary>
    /// <param name="NumerLevel"></param>
    /// <returns></returns>
    public static Texture2D GetTextureLevel(int NumerLevel,bool IsIsp)
    {
        // Both textures must be readable for GetPixel. A pixel whose red is exactly 1 marks a
        // template that starts one pixel up and to the right, with width green*255 and height
        // blue*255. For example, a marker at (0,0) with green 5/255 and blue 10/255 describes a
        // 5×10 template starting at (1,1).
        Texture2D TempLowDiff = Resources.Load("lowDiff") as Texture2D;
        Texture2D TempHardDiff = Resources.Load("hardDiff") as Texture2D;

        List<TemplatePic> Temps_Low = new List<TemplatePic>();
        List<TemplatePic> Temps_Hard = new List<TemplatePic>();

        for (int i = 0; i < TempLowDiff.width; i++)
            for (int j = 0; j < TempLowDiff.height; j++)
                if (TempLowDiff.GetPixel(i, j).r == 1)
                    Temps_Low.Add(new TemplatePic(i + 1, j + 1, (int)(TempLowDiff.GetPixel(i, j).g * 255), (int)(TempLowDiff.GetPixel(i, j).b * 255)));

        for (int i = 0; i < TempHardDiff.width; i++)
            for (int j = 0; j < TempHardDiff.height; j++)
                if (TempHardDiff.GetPixel(i, j).r == 1)
                    Temps_Hard.Add(new TemplatePic(i + 1, j + 1, (int)(TempHardDiff.GetPixel(i, j).g * 255), (int)(TempHardDiff.GetPixel(i, j).b * 255)));

        // Copies each template's pixels into its own array so that stamping later can index them
        // from (0,0).
        for (int i = 0; i < Temps_Low.Count; i++)
            for (int u = Temps_Low[i].X;u < Temps_Low[i].X+Temps_Low[i].Width;u++)
                for (int v = Temps_Low[i].Y; v < Temps_Low[i].Y + Temps_Low[i].Height; v++)
                    Temps_Low[i].Mas_Temp[u - Temps_Low[i].X,v - Temps_Low[i].Y] = TempLowDiff.GetPixel(u, v);

        for (int i = 0; i < Temps_Hard.Count; i++)
            for (int u = Temps_Hard[i].X; u < Temps_Hard[i].X + Temps_Hard[i].Width; u++)
                for (int v = Temps_Hard[i].Y; v < Temps_Hard[i].Y + Temps_Hard[i].Height; v++)
                    Temps_Hard[i].Mas_Temp[u - Temps_Hard[i].X, v - Temps_Hard[i].Y] = TempHardDiff.GetPixel(u, v);
        #region Создание текстуры
        // A seed of NumerLevel*12 makes each campaign level come out the same every time. The
        // other mode seeds from the generator's current state, so each call gives a different
        // layout.
        if (IsIsp == false)
        {//Для реальной игры
         //Для того чтоб каждый уровень был постоянным в режиме арки
            UnityEngine.Random.seed = NumerLevel * 12;
        }
        else
            UnityEngine.Random.seed = UnityEngine.Random.Range(0, 100000);

        // The level is 15 cells wide. Its length is 105 + 2*(int)(NumerLevel*1.25) in campaign
        // mode, so level 10 gives 105 + 2*12 = 129. In the other mode it is 205 + 20*NumerLevel,
        // so level 10 gives 405.
        int x_lev = 15;
        int y_lev;
        if (IsIsp == false)
            y_lev = 105 + 2 * (int)(NumerLevel * 1.25f);
        else
            y_lev = 205 + 20 * NumerLevel;

        // Truncated to an int: for a length of 129 this gives 2.5*129/15 = 21.5, so Dh is 21. It
        // is stored in pixel (0,0) and read back by Gen as CountClones.
        int Dh = (int)(2.5f * y_lev / 15);
        Texture2D Obk = new Texture2D(x_lev, y_lev);
        // Starts fully black. Gen maps a red value of 0 to no case, so unstamped cells stay type
        // 0.
        for (int i = 0; i < x_lev; i++)
            for (int j = 0; j < y_lev; j++)
                Obk.SetPixel(i, j, new Color(0, 0, 0, 1));
        // Template slots start at rows 6, 21, 36 and so on, every 15 rows. A template taller than
        // 15 rows reaches into the next slot, and the next stamp draws over its non-black pixels.
        for (int i = 6; i < y_lev - 1; i += 15)
        {
            bool IsMin;
            // A hard template is chosen when Range(0,1000) exceeds 1000 minus a growing amount. At
            // campaign level 50 the draw must be above 900, about one slot in ten. In the other
            // mode, level 4 needs a draw above 800, and from level 20 on nearly every slot is
            // hard.
            if (IsIsp == false)
                IsMin = UnityEngine.Random.Range(0, 1000) > 1000 - NumerLevel * 2f;
            else
                IsMin = UnityEngine.Random.Range(0, 1000) > 1000 - NumerLevel * 50;

            if (IsMin == false)
            {
                // Range with int arguments excludes the upper bound, so any index is valid only if
                // lowDiff yields at least one template.
                int tempIndex = UnityEngine.Random.Range(0, Temps_Low.Count);
                for (int u = 0; u < Temps_Low[tempIndex].Width; u++)
                    for (int v = i; v < i + Temps_Low[tempIndex].Height; v++)
                    {
                        // Rows 0 to 2 and the last two rows are never written. This keeps the
                        // track ends clear and leaves pixels (0,0) and (1,0) free for the values
                        // set below. Black template pixels are skipped so they do not erase
                        // earlier stamps.
                        if (v > 2 && v < y_lev - 2)
                            if (Temps_Low[tempIndex].Mas_Temp[u, v - i] != Color.black)
                                Obk.SetPixel(u, v, Temps_Low[tempIndex].Mas_Temp[u, v - i]);
                    }
            }
            else
            {
                // Same stamping as the easy branch, drawn from the hard templates, which also need
                // at least one entry.
                int tempIndex = UnityEngine.Random.Range(0, Temps_Hard.Count);
                for (int u = 0; u < Temps_Hard[tempIndex].Width; u++)
                    for (int v = i; v < i + Temps_Hard[tempIndex].Height; v++)
                    {
                        if (v > 2 && v < y_lev - 2)
                            if (Temps_Hard[tempIndex].Mas_Temp[u, v - i] != Color.black)
                                Obk.SetPixel(u, v, Temps_Hard[tempIndex].Mas_Temp[u, v - i]);
                    }
            }
        }

        // The blue channel of this pixel and the next one carries two level parameters as
        // value/255, which Gen multiplies back by 255.
        Obk.SetPixel(0, 0, new Color(0, 0, Dh / 255f));

        // 4/(301 - NumerLevel) is integer division, so for levels up to 296 it is 0 and the value
        // stored is 6. The other mode stores 6 to 8.
        if (IsIsp == false)
            Obk.SetPixel(1, 0, new Color(0, 0, (6 + 4 / (301 - NumerLevel)) / 255f));
        else
            Obk.SetPixel(1, 0, new Color(0, 0, (6 + UnityEngine.Random.Range(0, 3)) / 255f));
        #endregion
        return Obk;
    }

    /// <summary>
    /// Генерация левела 
    /// </summary>
    /// <param name="M"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static Cell[,] Gen(Manager_Game M,int level)
    {
        // Type_Campany 1 loads a prebuilt texture named "level" plus the number from Resources. 0
        // generates a fixed-seed level. Any other value generates a random one.
        Texture2D ObkLevel = null;
        
        //Если первая компания или Мазай 
        if (StaticInfo.Type_Campany == 1)
            ObkLevel = Resources.Load("level" + level.ToString()) as Texture2D;
        else if (StaticInfo.Type_Campany == 0) //обычные компании
            ObkLevel = GetTextureLevel(level,false);
        else//пирамида
            ObkLevel = GetTextureLevel(level,true);
        
        Manager_Game.WidthLevel = ObkLevel.width;
        Manager_Game.HeightLevel = ObkLevel.height;

        // Reads back the two parameters that GetTextureLevel wrote, or that a prebuilt texture
        // carries, in pixels (0,0) and (1,0).
        Manager_Game.CountClones = (int)(ObkLevel.GetPixel(0, 0).b * 255);
        Manager_Game.MaxSpeedFromLevel = (int)(ObkLevel.GetPixel(1, 0).b * 255);

        // Cell (i,j) sits at world x = (i - width/2)*2 and z = (j - height/2)*2, using integer
        // halves. For a height of 129 the camera z is -126, which is row 1. The start plate is at
        // row 2 (-124), and the finish plate is at row 129 (130), one row past the last one.
        M.cam.transform.position = new Vector3(0, 20, -ObkLevel.height / 2 * 2 + 2);
        M.PlaneStart =(GameObject) GameObject.Instantiate(M.Pre_PlaneStart, new Vector3(0, 0.1f, (-ObkLevel.height / 2 + 2) * 2), M.Pre_PlaneStart.transform.rotation);
        M.PlaneStart.transform.GetChild(0).GetComponent<TextMesh>().text = StaticInfo.RusEngText["Gam_Start"];
        M.PlaneFinish = (GameObject)GameObject.Instantiate(M.Pre_PlaneStart, new Vector3(0, 0.1f, (-ObkLevel.height / 2 + Manager_Game.HeightLevel) * 2), M.Pre_PlaneStart.transform.rotation);
        M.PlaneFinish.transform.GetChild(0).GetComponent<TextMesh>().text = StaticInfo.RusEngText["Gam_Finish"];
        // The clone plate starts at the start position and stays hidden until other code activates
        // it.
        M.PlaneClone = (GameObject)GameObject.Instantiate(M.Pre_PlanePlayer, new Vector3(0, 0.1f,  (-ObkLevel.height / 2 + 2) * 2), M.Pre_PlanePlayer.transform.rotation);
        M.PlaneClone.SetActive(false);


        //Левая
        M.Mas_Walls.Add((GameObject)GameObject.Instantiate(M.Pre_WallLevel,new Vector3(15.8f,0.4f,0), M.Pre_WallLevel.transform.rotation));
        // The wall is stretched along its Y axis to 1.5 times the level length and tilted 60
        // degrees about Z.
        M.Mas_Walls[M.Mas_Walls.Count-1].transform.localScale = new Vector3(1, ObkLevel.height * 1.5f, 100);
        M.Mas_Walls[M.Mas_Walls.Count - 1].transform.rotation = Quaternion.Euler(0, 0, -60) * M.Mas_Walls[M.Mas_Walls.Count - 1].transform.rotation;

        // Reading .material gives this renderer its own material copy, so the tiling set here
        // applies only to this wall. A length of 129 gives _Til 38.7 and _Til2 19.35, which keeps
        // the texture density constant as levels grow.
        Material TempFog = M.Mas_Walls[M.Mas_Walls.Count - 1].GetComponent<MeshRenderer>().material;
        TempFog.SetVector("_Til", new Vector4(1, ObkLevel.height * 1.5f * 0.2f, 0, 0));
        TempFog.SetVector("_Til2", new Vector4(1, ObkLevel.height * 1.5f * 0.1f, 0, 0));
        //Правая
        M.Mas_Walls.Add((GameObject)GameObject.Instantiate(M.Pre_WallLevel,new Vector3(-15.8f,0.4f,0), M.Pre_WallLevel.transform.rotation));
        M.Mas_Walls[M.Mas_Walls.Count - 1].transform.localScale = new Vector3(1, ObkLevel.height * 1.5f, 100);
        M.Mas_Walls[M.Mas_Walls.Count - 1].transform.rotation = Quaternion.Euler(0, 180, 0) * M.Mas_Walls[M.Mas_Walls.Count - 1].transform.rotation;
        M.Mas_Walls[M.Mas_Walls.Count - 1].transform.rotation = Quaternion.Euler(0, 0, 60) * M.Mas_Walls[M.Mas_Walls.Count - 1].transform.rotation;
        TempFog = M.Mas_Walls[M.Mas_Walls.Count - 1].GetComponent<MeshRenderer>().material;
        TempFog.SetVector("_Til", new Vector4(1, ObkLevel.height * 1.5f * 0.2f, 0, 0));
        TempFog.SetVector("_Til2", new Vector4(1, ObkLevel.height * 1.5f * 0.1f, 0, 0));
        
        #region Построение макс 2 карты препатствий и преметов на уровне

        // A second grid the same size as the level, with every entry non-null, so DestroyGen can
        // read each Obj without checking for a missing cell.
        Manager_Game.Mas_LevelActiv = new ActiveCell[ObkLevel.width, ObkLevel.height];

        for (int i = 0; i < Manager_Game.WidthLevel; i++)
            for (int j = 0; j < Manager_Game.HeightLevel; j++)
                Manager_Game.Mas_LevelActiv[i, j] = new ActiveCell();
        #endregion

        #region Редактирование левела

        // These counts only decide whether each colour's merge pass below runs at all.
        int TempCountMBlue = 0;
        int TempCountMGreen = 0;
        int TempCountMRed = 0;
        Cell[,] Mas = new Cell[ObkLevel.width, ObkLevel.height];

        for (int i = 0; i < ObkLevel.width; i++)                    //Построение уровня
            for (int j = 0; j < ObkLevel.height; j++)
            {
                Mas[i, j] = new Cell();
                // Cells whose red value matches no case, including black, stay type 0 with no
                // object. Each case sets Type and OldType to the same code.
                Mas[i, j].OldType = Mas[i, j].Type = 0;
                Mas[i, j].Pos = new Vector2(i, j);
                // Two world units per cell, the same factor used for the camera and plate
                // positions above.
                const float RatioWeigth = 2f;
                switch ((int)(ObkLevel.GetPixel(i, j).r * 255))//определяем что за пиксель
                {
                    case 50: //Синий
                        Mas[i, j].OldType = Mas[i, j].Type = 2;
                        Mas[i, j].Obj = (GameObject)GameObject.Instantiate(M.Mas_ObjCell[0], new Vector3((-ObkLevel.width / 2 + i) * RatioWeigth, 1, (-ObkLevel.height / 2 + j) * RatioWeigth), M.Mas_ObjCell[0].transform.rotation);
                        TempCountMBlue++;
                        break;
                    case 75://Зелёный
                        Mas[i, j].OldType = Mas[i, j].Type = 3;
                        Mas[i, j].Obj = (GameObject)GameObject.Instantiate(M.Mas_ObjCell[1], new Vector3((-ObkLevel.width / 2 + i) * RatioWeigth, 1, (-ObkLevel.height / 2 + j) * RatioWeigth), M.Mas_ObjCell[1].transform.rotation);
                        TempCountMGreen++;
                        break;
                    case 100://Красный
                        Mas[i, j].OldType  = Mas[i, j].Type = 4;
                        Mas[i, j].Obj = (GameObject)GameObject.Instantiate(M.Mas_ObjCell[2], new Vector3((-ObkLevel.width / 2 + i) * RatioWeigth, 1, (-ObkLevel.height / 2 + j) * RatioWeigth), M.Mas_ObjCell[2].transform.rotation);
                        TempCountMRed++;
                        break;
                    // Both saw types use the same prefab. MoveDir is false for type 7 and true for
                    // type 8, and the saw's old and new grid coordinates both start at its own
                    // cell.
                    case 125://Пила горизонт
                        Mas[i, j].OldType = Mas[i, j].Type = 7;
                        Mas[i, j].Obj = (GameObject)GameObject.Instantiate(M.Mas_ObjCell[3], new Vector3((-ObkLevel.width / 2 + i) * RatioWeigth, 1, (-ObkLevel.height / 2 + j) * RatioWeigth), M.Mas_ObjCell[3].transform.rotation);
                        Mas[i, j].Obj.GetComponent<MoveCell>().MoveDir = false;
                        Mas[i, j].Obj.GetComponent<MoveCell>().M = M;
                        Mas[i, j].Obj.GetComponent<MoveCell>().OldCoordCell = Mas[i, j].Obj.GetComponent<MoveCell>().NewCoordCell = new Vector2(i, j);
                        break;
                    case 126://Пила вертик
                        Mas[i, j].OldType = Mas[i, j].Type = 8;
                        Mas[i, j].Obj = (GameObject)GameObject.Instantiate(M.Mas_ObjCell[3], new Vector3((-ObkLevel.width / 2 + i) * RatioWeigth, 1, (-ObkLevel.height / 2 + j) * RatioWeigth), M.Mas_ObjCell[3].transform.rotation);
                        Mas[i, j].Obj.GetComponent<MoveCell>().MoveDir = true;
                        Mas[i, j].Obj.GetComponent<MoveCell>().M = M;
                        Mas[i, j].Obj.GetComponent<MoveCell>().OldCoordCell = Mas[i, j].Obj.GetComponent<MoveCell>().NewCoordCell = new Vector2(i, j);
                        break;
                    case 140://Монеты гигант
                        // Coin cells are skipped only when Type_Campany is exactly 2, which leaves
                        // them empty cells of type 0.
                        if (StaticInfo.Type_Campany != 2)
                        {
                            Mas[i, j].OldType = Mas[i, j].Type = 9;
                            Mas[i, j].Obj = (GameObject)GameObject.Instantiate(M.Mas_ObjCell[4], new Vector3((-ObkLevel.width / 2 + i) * RatioWeigth, 1, (-ObkLevel.height / 2 + j) * RatioWeigth), M.Mas_ObjCell[4].transform.rotation);
                            // Each coin takes the current MaxCountMoney as its Index, then the
                            // counter goes up. Coins in one level therefore get consecutive
                            // indices in column-by-column scan order, matching the order in which
                            // they are added to Mas_Money.
                            Mas[i, j].Obj.GetComponent<BoxMoney>().Index = Manager_Game.MaxCountMoney;
                            Manager_Game.Mas_Money.Add(Mas[i, j].Obj);
                            Manager_Game.MaxCountMoney++;
                        }
                        break;
                    case 150://Монеты
                        if (StaticInfo.Type_Campany != 2)
                        {
                            Mas[i, j].OldType = Mas[i, j].Type = 6;
                            Mas[i, j].Obj = (GameObject)GameObject.Instantiate(M.Pre_Moneta, new Vector3((-ObkLevel.width / 2 + i) * RatioWeigth, 1, (-ObkLevel.height / 2 + j) * RatioWeigth), M.Pre_Moneta.transform.rotation);
                            Mas[i, j].Obj.GetComponent<RotateMoneta>().Index = Manager_Game.MaxCountMoney;
                            Manager_Game.Mas_Money.Add(Mas[i, j].Obj);
                            Manager_Game.MaxCountMoney++;
                        }
                        break;
                }
            }
        #region Сборка мелких блоков в один
        if (TempCountMBlue > 0)//Если есть Синие блоки то сзадим их
        {
            // Positions are collected row by row and merged in batches of at most 500. For
            // example, 1200 blue cells give combined meshes of 500, 500 and 200.
            List<Vector2> Vectors = new List<Vector2>();
            for (int j = 0; j < ObkLevel.height; j++)
                for (int i = 0; i < ObkLevel.width; i++)
                    if (Mas[i, j].Type == 2)
                        Vectors.Add(new Vector2(i, j));
            while (Vectors.Count > 0)
            {
                int CountB = 0;
                if (Vectors.Count > 500)
                    CountB = 500;
                else
                    CountB = Vectors.Count;

                // Each batch copies every block's shared mesh with its world matrix and hides the
                // block's own renderer, so only the combined mesh is drawn.
                CombineInstance[] combine = new CombineInstance[CountB];
                for (int i = 0; i < CountB; i++)
                {
                    combine[i].mesh = Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.GetComponent<MeshFilter>().sharedMesh;
                    combine[i].transform = Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.transform.localToWorldMatrix;
                    Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.GetComponent<MeshRenderer>().enabled = false;
                }
                // The combined object gets a fresh Mesh. CombineMeshes by default merges
                // everything into one submesh with the given matrices, so one material covers the
                // whole batch.
                GameObject G = (GameObject)GameObject.Instantiate(M.Pre_AllBlock, new Vector3(0, 0, 0), M.Pre_AllBlock.transform.rotation);
                G.GetComponent<MeshFilter>().mesh = new Mesh();
                G.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
                G.gameObject.SetActive(true);
                G.GetComponent<MeshRenderer>().material = M.AllMaterialWall[0];
                M.AllBlueWall.Add(G);
                // Dropping the processed batch lets the next pass take the following 500
                // positions.
                Vectors.RemoveRange(0, CountB);
            }
        }
        // Same batching for green cells, using AllMaterialWall[1] and AllGreenWall.
        if (TempCountMGreen > 0)//Если есть Зелёные блоки то сзадим их
        {
            List<Vector2> Vectors = new List<Vector2>();
            for (int j = 0; j < ObkLevel.height; j++)
                for (int i = 0; i < ObkLevel.width; i++)
                    if (Mas[i, j].Type == 3)
                        Vectors.Add(new Vector2(i, j));
            while (Vectors.Count > 0)
            {
                int CountB = 0;
                if (Vectors.Count > 500)
                    CountB = 500;
                else
                    CountB = Vectors.Count;

                CombineInstance[] combine = new CombineInstance[CountB];
                for (int i = 0; i < CountB; i++)
                {
                    combine[i].mesh = Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.GetComponent<MeshFilter>().sharedMesh;
                    combine[i].transform = Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.transform.localToWorldMatrix;
                    Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.GetComponent<MeshRenderer>().enabled = false;
                }
                GameObject G = (GameObject)GameObject.Instantiate(M.Pre_AllBlock, new Vector3(0, 0, 0), M.Pre_AllBlock.transform.rotation);
                G.GetComponent<MeshFilter>().mesh = new Mesh();
                G.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
                G.gameObject.SetActive(true);
                G.GetComponent<MeshRenderer>().material = M.AllMaterialWall[1];
                M.AllGreenWall.Add(G);
                Vectors.RemoveRange(0, CountB);
            }
        }
        // Same batching for red cells, using AllMaterialWall[2] and AllRedWall.
        if (TempCountMRed > 0)//Если есть Красные блоки то сзадим их
        {
            List<Vector2> Vectors = new List<Vector2>();
            for (int j = 0; j < ObkLevel.height; j++)
                for (int i = 0; i < ObkLevel.width; i++)
                    if (Mas[i, j].Type == 4)
                        Vectors.Add(new Vector2(i, j));
            while (Vectors.Count > 0)
            {
                int CountR = 0;
                if (Vectors.Count > 500)
                    CountR = 500;
                else
                    CountR = Vectors.Count;

                CombineInstance[] combine = new CombineInstance[CountR];
                for (int i = 0; i < CountR; i++)
                {
                    combine[i].mesh = Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.GetComponent<MeshFilter>().sharedMesh;
                    combine[i].transform = Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.transform.localToWorldMatrix;
                    Mas[(int)Vectors[i].x, (int)Vectors[i].y].Obj.GetComponent<MeshRenderer>().enabled = false;
                }
                GameObject G = (GameObject)GameObject.Instantiate(M.Pre_AllBlock, new Vector3(0, 0, 0), M.Pre_AllBlock.transform.rotation);
                G.GetComponent<MeshFilter>().mesh = new Mesh();
                G.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
                G.gameObject.SetActive(true);
                G.GetComponent<MeshRenderer>().material = M.AllMaterialWall[2];
                M.AllRedWall.Add(G);
                Vectors.RemoveRange(0, CountR);
            }
        }
        #endregion
        //Очистка уровня
        for ( int i = 0; i < ObkLevel.width; i++)                    
            for (int j = 0; j < ObkLevel.height; j++)
                if (Mas[i, j].Type == 2 || Mas[i, j].Type == 3 || Mas[i, j].Type == 4) 
                {
                    // Each block's geometry is already copied into a combined mesh, so the
                    // separate objects are destroyed. Type stays 2, 3 or 4, so the grid still
                    // marks these cells as blocks with no Obj.
                    GameObject.Destroy(Mas[i, j].Obj);
                    Mas[i, j].Obj = null;
                }

        #endregion
        // DestroyGen later reads this grid through Manager_Game.Mas_Level, so the caller stores
        // the result there.
        return Mas;
    }
    
    /// <summary>
    /// Разрушение объектов текущего Левела
    /// </summary>
    /// <param name="M"></param>
    public static void DestroyGen(Manager_Game M)
    {
        //Уничтожаем плашки
        GameObject.Destroy(M.PlaneClone);
        GameObject.Destroy(M.PlaneStart);
        GameObject.Destroy(M.PlaneFinish);

        //Уничтожаем комбайны блоков
        for (int i = 0; i < M.AllBlueWall.Count; i++)
        {
            // Meshes created with new Mesh() are not freed when their GameObject is destroyed, so
            // each combined mesh is destroyed explicitly.
            GameObject.Destroy(M.AllBlueWall[i].GetComponent<MeshFilter>().sharedMesh);
            GameObject.Destroy(M.AllBlueWall[i]);
        }
        M.AllBlueWall.Clear();
        for (int i = 0; i < M.AllGreenWall.Count; i++)
        {
            GameObject.Destroy(M.AllGreenWall[i].GetComponent<MeshFilter>().sharedMesh);
            GameObject.Destroy(M.AllGreenWall[i]);
        }
        M.AllGreenWall.Clear();
        for (int i = 0; i < M.AllRedWall.Count; i++)
        {
            GameObject.Destroy(M.AllRedWall[i].GetComponent<MeshFilter>().sharedMesh);
            GameObject.Destroy(M.AllRedWall[i]);
        }
        M.AllRedWall.Clear();

        //Уничтожаем монеты
        for (int i = 0; i < Manager_Game.Mas_Money.Count; i++)
            if (Manager_Game.Mas_Money[i] != null)
                GameObject.Destroy(Manager_Game.Mas_Money[i]);
        // Coins already destroyed elsewhere compare equal to null under Unity's equality and are
        // skipped by the check above. Clearing the list leaves it empty for the next Gen.
        Manager_Game.Mas_Money.Clear();

        //Уничтожаем стены
        for (int i = 0; i < M.Mas_Walls.Count; i++)
            GameObject.Destroy(M.Mas_Walls[i]);
        // Clearing matters because Gen appends two walls without emptying the list first.
        M.Mas_Walls.Clear();

        //Уничтожение активной карты
        for (int i = 0; i < Manager_Game.WidthLevel; i++)
            for (int j = 0; j < Manager_Game.HeightLevel; j++)
                if (Manager_Game.Mas_LevelActiv[i, j].Obj != null)
                {
                    GameObject.Destroy(Manager_Game.Mas_LevelActiv[i, j].Obj);
                    Manager_Game.Mas_LevelActiv[i, j].Obj = null;
                }
        // The loop above needs Mas_LevelActiv to have been built by Gen with the current
        // WidthLevel and HeightLevel. Once it is set to null here, a second DestroyGen without a
        // new Gen would dereference null.
        Manager_Game.Mas_LevelActiv = null;

        //Уничтожение уровня
        for (int i = 0; i < Manager_Game.WidthLevel; i++)
            for (int j = 0; j < Manager_Game.HeightLevel; j++)
            {
                // Each cell can hold two objects, Obj and CrObj, and both are destroyed and set to
                // null.
                if (Manager_Game.Mas_Level[i, j].Obj != null)
                {
                    GameObject.Destroy(Manager_Game.Mas_Level[i, j].Obj);
                    Manager_Game.Mas_Level[i, j].Obj = null;
                }
                if (Manager_Game.Mas_Level[i, j].CrObj != null)
                {
                    GameObject.Destroy(Manager_Game.Mas_Level[i, j].CrObj);
                    Manager_Game.Mas_Level[i, j].CrObj = null;
                }
            }
        Manager_Game.Mas_Level = null;
    }
}
