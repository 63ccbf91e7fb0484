/*
 * Runs one play session of a lane game. It builds a level grid through Generation_Lev and turns
 * screen taps into grid cells, which start the run, branch new clones beside the lead one or
 * collect money cells. The camera follows the fastest clone. Unity calls Update once per frame: it
 * slides the rank panel, then MoveCamera picks Active_Player, then input and the slow-motion skill
 * run, so taps use the lead chosen in the same frame. Static fields such as Start_Game,
 * CountClones, CountMoney and Mas_Level hold the session state. A win or loss opens Menu_EndRound,
 * saves through StaticInfo and reports to Google Play Games, while training mode steps a tutorial
 * through Index_Help.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Holds the scene references set in the Inspector and the state of the current level. Several
/// fields are static, so their values outlive a scene reload and any script can read them without a
/// reference to this component.
/// </summary>
public class Manager_Game : MonoBehaviour {

	#region Public prefaps

	public GameObject Pre_AllBlock;					// Шаблон стенки
	public GameObject Pre_WallLevel;				// Шаблон Width Wall
	public GameObject Pre_BoomCell;					// Шаблон разрушение ячейки
	public GameObject Pre_Ground;					// Шаблон ого, пола
	public GameObject Pre_PlaneStart;				// Шаблон плоскости старта
	public GameObject Pre_PlanePlayer;				// Шаблон плоскости финиша
	public GameObject Pre_EffectClone;				// Шаблон эффекта создание клона
	public GameObject Pre_Moneta;					// Шаблон эффекта монеты
	public GameObject ParticleSys;					// Частица позади
	public GameObject Pre_BoomMoney;				// Шаблон разрушения монеты
	public GameObject Pre_DopGround;				// Шаблон для дополнительного пола
	public GameObject UI_Text_Meters;				// Текст метров
	public GameObject UI_MenuWindow;				// ссылка на окно меню
	public GameObject SystemIndik;					//ссылка для создания иетительной системе

	public static Vector2 Sdwig_World = new Vector2(0,0);		//сдвиг для создание камеры при сдвиге мира

	#endregion

	#region Public base vars

	/// <summary>
	/// Progress from 0 to 1 of the intro camera move that MoveCamera plays before the first clone
	/// is placed. It grows by scaled time and is capped at 1.
	/// </summary>
	private float PreCamMove;															// Для определение позиции камеры при старте
	public bool Training;																// Флаг тренировки
	/// <summary>
	/// Set true by the first clone placed on row 2, and set false by ReGenLevel, But_Exit and the
	/// training path of But_Next. While it is false, a tap can only start a run, and MoveCamera
	/// plays the intro instead of following clones.
	/// </summary>
	public static bool Start_Game = false;												// Показывает состоние игры Старт или Пауза(притормаживоание самой игры)                      
	/// <summary>
	/// Clones the player may still place. Each spawn subtracts one through UpdateCountClone, and
	/// CreateModule places nothing once it reaches 0. Generation_Level only redraws the counter.
	/// </summary>
	public static int CountClones = 10;													// Количество Клонов
	public static int CountMoney = 0;													// Количество созданных денег									
	/// <summary>
	/// Stars already saved for the current level. ToWin never saves fewer than this.
	/// </summary>
	public static int OldCountStars = 0;												// Старые количество звезд
	public static int MaxCountMoney = 0;												// Максимальное число денег для завершения
	public static int MaxSpeedFromLevel = 0;											// Максимальная скорость клонов на уровне

	private GameObject Ground;															// Огого, яма, не ведай
	public Vector3 OldPosMouseWin;														// Проверка позиции мышки, при сдвиге обзора по горизонтали
	public Camera cam;																	// Камера
	
	public static int WidthLevel;														// Ширина уровня
	public static int HeightLevel;														// Высота уровня

	/// <summary>
	/// Indexed [column, row]. Person.isWillMove reads a cell's Type, and cells of Type 9 keep their
	/// money object in Obj.
	/// </summary>
	public static Cell[,] Mas_Level;													// Массив ячеек, по которым печатаются(2) квадраты
	public static ActiveCell[,] Mas_LevelActiv;											// Массив только для хранение ссылок на объектов стены
	
	public GameObject PlaneStart;														// Ссылка на плоскость старта 
	public GameObject PlaneFinish;														// Ссылка на плоскость финиша
	public GameObject PlaneClone;														// Ссылка на плоскость передосмотра создания клона
	public GameObject PrePlayer;														// Шаблон игрока
	public Material matPlayerPlay;														// Материал игрока для игры
	/// <summary>
	/// All live clones. Destroy_Level empties the list, and MoveCamera treats an empty list during
	/// a run as a loss.
	/// </summary>
	public List<GameObject> Mas_Player;													// Массив клонов игрока
	/// <summary>
	/// Reassigned each frame by MoveCamera to the clone with the highest MaxSpeed. New clones copy
	/// their motion state from it.
	/// </summary>
	public GameObject Active_Player;													// активная клона игрока

	public GameObject Pre_TeilPerson;													// Для меню тест ссылка на шаблон клона
	
	public GameObject Menu_EndRound;													// Ссылка на меню окончания, когда все клоны ублюдены
	private bool TouchHeld;																// Сама кнопка ткача
	public GameObject UI_TitleMenu;														// Вывод заголовка меню
	public GameObject UI_CountClone;													// Вывод Количества клонов
	public GameObject UI_CountMoney;													// Вывод Количества денег в счетчике								
	public GameObject UI_TitleLevel;													// Вывод заголовка уровеня
	public GameObject UI_CountPS;														// Выод количества PS

	/// <summary>
	/// Static, so it keeps its contents across scene loads. DestroyBoxMoney removes collected money
	/// from it.
	/// </summary>
	public static List<GameObject> Mas_Money = new List<GameObject>();					// Массив обьектов денег (Объект)

	public GameObject SystemBuff;														// Ссылка на компонент создания товаров
	/// <summary>
	/// Seconds of slow motion left, counted in real time by SkillTimes. A value of 0 means the
	/// skill is idle and may fire again.
	/// </summary>
	public float TimeSkill4 = 0;														// Примененое ли ускорение

	public List<GameObject> Mas_ObjCell = new List<GameObject>();						// Массив объектов ячеек, для обработки клона зла при уничтожении ячейки

	public GameObject UI_TextHelp;														// Текст помощи
	public GameObject UI_TextHelp2;														// Текст помощи 2 (на кнопку)
	/// <summary>
	/// Tutorial step number. NextHelp advances the steps that wait for the help button,
	/// CreateInTraining advances the steps that wait for a tap on one column, and UpdateTraining
	/// advances the steps that wait for a clone to pass a distance.
	/// </summary>
	public int Index_Help = 0;															// Индекс из массива текста помощи
	/// <summary>
	/// Set in training. It keeps InputControl from running, so Escape and normal taps are ignored
	/// and only InputControlTraining handles touches.
	/// </summary>
	public bool BlockControl;															// Блокирует управления, кроме генерации клонов

	public List<Texture> UI_TexTriangle;												// Текстуры кругов для обозначения повышени или понижение рекорда

	public GameObject UI_Record;														// Общее табло рекорда

	private bool ShowRecordPanel = false;												// Показать ли табло рекорда
	/// <summary>
	/// Counts down in Update. Once it drops below 0, the rank panel slides back out.
	/// </summary>
	private float TimeHidePanelRecord = 0;												// Время скрытие панели результата

	public GameObject Menu_Object;														// Ссылка на меню
	private bool Menu_Visible;															// Отображается меню ?

	/// <summary>
	/// Cycles from 0 to 1 and drives the sweep on the first two Mas_Walls objects.
	/// </summary>
	private float TimeWall;																// Время прохождение остатка красной полощки для уничтожения

	#endregion

	#region Public object world

	/// <summary>
	/// Generation_Level gives each of these wall lists its own _ColorFire colour, and MoveCamera
	/// moves their _LineRemove value every frame.
	/// </summary>
	public List<GameObject> AllBlueWall = new List<GameObject>();	// Кубы синх стен на уровне
	public List<GameObject> AllGreenWall = new List<GameObject>();	// Кубы зелёных стен на уровне
	public List<GameObject> AllRedWall = new List<GameObject>();	// Кубы красных стен на уровне
	public List<Material> AllMaterialWall = new List<Material>();	// Материалы стен на уровне

	private int[] Mas_IndexDop = new int[2];						// Для отсчета для Уровеней сложности 3, 6
	public Dictionary<int, Vector3> OldPosMouse = new Dictionary<int, Vector3>(); // запоминает мышку

	/// <summary>
	/// Only the first two entries are animated, and only when at least two exist.
	/// </summary>
	public List<GameObject> Mas_Walls = new List<GameObject>();		// Линии движение красной двойной кладки

	public Vector4 OldCamCell = new Vector4(-100, -100, -100, -100);	// Для одного срабатывания ячейки

	#endregion

	#region Public world

	public List<GameObject> Mas_PreMonstrs = new List<GameObject>();// Массив монстров для разрушения ячеек
	/// <summary>
	/// Tutorial markers. NextHelp and CreateInTraining move indexes 0 and 2 as one pair and indexes
	/// 1 and 3 as another.
	/// </summary>
	public List<GameObject> MasHelpObject = new List<GameObject>();	// Помощь из обьектов в игре

	#endregion

	/// <summary>
	/// Pauses by setting timeScale to 0. Menu_Visible makes both input handlers return at once, so
	/// taps under the menu are ignored.
	/// </summary>
	public void ShowMenu()
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(0,0);
		Menu_Object.SetActive(true);
		Time.timeScale = 0;
		Menu_Visible = true;
	}

	public void HideMenu()
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(0,0);
		Menu_Object.SetActive(false);
		Time.timeScale = 1;
		Menu_Visible = false;
	}

	/// <summary>
	/// Records the run as lost before leaving. TestToLose does nothing when the end menu is already
	/// showing, so a run that was already won is not turned into a loss.
	/// </summary>
	public void ExitMenu()
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(0,0);
		TestToLose ();
		But_Exit ();
	}

	/// <summary>
	/// Same loss handling as ExitMenu, then rebuilds the current level in place and unpauses. In a
	/// series, TestToLose also resets Save_Seria_Complete to 0.
	/// </summary>
	public void RepeatMenu()
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(0,0);
		TestToLose ();
		ReGenLevel ();
		Menu_Object.SetActive(false);
		Time.timeScale = 1;
		Menu_Visible = false;
	}

	/// <summary>
	/// Flips SoundEnable between 0 and 1 and saves at once. The button label names the action the
	/// button now offers, so SoundOFF is shown while sound is on.
	/// </summary>
	public void OnOffSoundMenu()
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(0,0);
		StaticInfo.SoundEnable = (StaticInfo.SoundEnable>0)?0:1;
		StaticInfo.SaveInfo();
		
		if (StaticInfo.SoundEnable>0)
		{
			UI_MenuWindow.transform.FindChild("Button").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["SoundOFF"];
		}
		else
		{
			UI_MenuWindow.transform.FindChild("Button").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["SoundON"];
		}
		
	}

	/// <summary>
	/// Same toggle for music. The change is heard at once because the AudioSource on the MGForever
	/// object is set to volume 1 or 0.
	/// </summary>
	public void OnOffMusicMenu()
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(0,0);
		StaticInfo.MusicEnable = (StaticInfo.MusicEnable>0)?0:1;
		StaticInfo.SaveInfo();
		
		if (StaticInfo.MusicEnable>0)
		{
			UI_MenuWindow.transform.FindChild("Button2").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["MusicOFF"];
			GameObject.Find ("MGForever").GetComponent<AudioSource>().volume = 1;
		}
		else
		{
			UI_MenuWindow.transform.FindChild("Button2").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["MusicON"];
			GameObject.Find ("MGForever").GetComponent<AudioSource>().volume = 0;
		}
	}

	/// <summary>
	/// Outside training, loads the all-time global scores of the star leaderboard, but only while
	/// the player is signed in. On success LoadUsersAndDisplay fills the rank panel; on failure
	/// only a log line is written.
	/// </summary>
	public void ShowRecord()
	{
		if (!Training)
		{
			// Настраиваем таблицу лидеров
			
			GooglePlayGames.PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI(GPGSIds.leaderboard_top_star_collectors);
			
			// Грузим рекорд = Сверхурочное пребывание
			if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()){
				
				ILeaderboard lb = GooglePlayGames.PlayGamesPlatform.Instance.CreateLeaderboard();
				lb.id = GPGSIds.leaderboard_top_star_collectors;
				lb.userScope = UserScope.Global;
				lb.timeScope = TimeScope.AllTime;
				lb.LoadScores(ok => {
					if (ok) {
						LoadUsersAndDisplay(lb);
					}
					else {
						Debug.Log("Error retrieving leaderboardi");
					}
				});
			}
		}
	}
	
	/// <summary>
	/// Compares the player's current rank with the one kept in StaticInfo.Old_Record and shows the
	/// difference on UI_Record for 10 seconds.
	/// </summary>
	internal void LoadUsersAndDisplay(ILeaderboard lb)
	{
		    List<string> userIds = new List<string>();
			foreach (IScore score in lb.scores)
			{
				userIds.Add(score.userID);
			}
			
		    Social.LoadUsers(userIds.ToArray(), (users) =>
		    {
				// A value of -1 marks that no rank is stored yet, so the first display reports a
				// change of 0.
				if (StaticInfo.Old_Record == -1)
				{
					StaticInfo.Old_Record = lb.localUserScore.rank;
				}
				// Lower rank numbers are better. Going from rank 12 to rank 9 gives -3, shown as 3
				// with the first triangle texture; going from 12 to 15 gives +3, shown with the
				// second texture.
				int Poz_Change = lb.localUserScore.rank - StaticInfo.Old_Record;


				// Update slides the panel in while this flag is set; the flag is cleared once
				// TimeHidePanelRecord runs below 0.
				ShowRecordPanel = true;
				TimeHidePanelRecord = 10;
				UI_Record.transform.FindChild("Info_Change").GetComponent<UnityEngine.UI.Text>().text = Mathf.Abs(Poz_Change).ToString();
				if (Poz_Change<=0)
				{
					UI_Record.transform.FindChild("Triangle").GetComponent<UnityEngine.UI.RawImage>().texture = UI_TexTriangle[0];
				}
				else
				{
					UI_Record.transform.FindChild("Triangle").GetComponent<UnityEngine.UI.RawImage>().texture = UI_TexTriangle[1];
				}


			    // Stored so that the next display measures the change from this rank.
			    StaticInfo.Old_Record = lb.localUserScore.rank;
				UI_Record.transform.FindChild("Info_Record").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["RankScore"] + 
						lb.localUserScore.rank.ToString() +'\n'+StaticInfo.RusEngText["GiveStars"]+lb.localUserScore.value.ToString();

		    });
		
	}

	/// <summary>
	/// Outside training, destroys every clone at once during a run. MoveCamera then finds the list
	/// empty while Start_Game is still set and calls TestToLose.
	/// </summary>
	public void ToSelfDestroyAll()
	{
		if (Start_Game)
		{
			if (!Training)
			{

				// Index 0 is taken on each pass because the list shrinks. The loop ends only when
				// ToDestroyBoom removes the clone from Mas_Player.
				while(Mas_Player.Count>0)
				{
					Mas_Player[0].GetComponent<Person>().ToDestroyBoom();
				}
			}
		}

	}
	
	/// <summary>
	/// Advances the tutorial steps that only need a press of the help button. At steps not listed
	/// here, a call does nothing; those steps are left to CreateInTraining or UpdateTraining.
	/// </summary>
	public void NextHelp()
	{
		switch(Index_Help)
		{
		case 0:
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai1"];
			UI_TextHelp2.SetActive(false);
			
			// Help markers 0 and 2 go to world x -6, which the pick formula maps to column 4, the
			// only column CreateInTraining accepts at step 1. Every z here is an offset from the
			// start row, (-HeightLevel/2 + 2) * 2.
			MasHelpObject[0].transform.position = new Vector3(-6.01f,0.5f,(-HeightLevel/2  + 2) * 2f+3);
			MasHelpObject[2].transform.position = new Vector3(-6.01f,0.5f,(-HeightLevel/2  + 2) * 2f);

		    Index_Help = 1;
			break;
		case 3:
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai4"];
			UI_TextHelp2.SetActive(false);
			
			// World x -12 maps to column 1, the column required at step 4. The markers sit 22 to
			// 25 units past the start row.
			MasHelpObject[0].transform.position = new Vector3(-12.01f,0.2f,(-HeightLevel/2  + 2) * 2f+25);
			MasHelpObject[2].transform.position = new Vector3(-12.01f,0.2f,(-HeightLevel/2  + 2) * 2f+22);
			
		    Index_Help = 4;
			break;
		case 6:
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai7"];
		    Index_Help = 7;
			break;
		case 7:
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai8"];
		    Index_Help = 8;
			break;
		case 8:
			UI_TextHelp2.SetActive(false);
			// Lifts the near-stop of 0.001 that UpdateTraining set when step 5 ended.
			Time.timeScale = 1;
		    Index_Help = 9;
			break;

		case 10:
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai10"];
			Index_Help = 11;
			break;
		case 11:
			UI_TextHelp2.SetActive(false);
			
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai11"];
			
			// World x +12 maps to column 13, the column required at step 12.
			MasHelpObject[0].transform.position = new Vector3(+12.01f,0.2f,(-HeightLevel/2  + 2) * 2f+77);
			MasHelpObject[2].transform.position = new Vector3(+12.01f,0.2f,(-HeightLevel/2  + 2) * 2f+74);
			
			Index_Help = 12;
			break;
			
		case 14:
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai13"];
			Index_Help = 15;
			break;
		case 15:
			UI_TextHelp2.SetActive(false);
			
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai14"];
			
			MasHelpObject[0].transform.position = new Vector3(+12.01f,0.2f,(-HeightLevel/2  + 2) * 2f+125);
			MasHelpObject[2].transform.position = new Vector3(+12.01f,0.2f,(-HeightLevel/2  + 2) * 2f+122);
			
			// Markers 1 and 3 go to x 0, which is column 7, so two columns are marked at once.
			// Step 16 accepts either of them.
			MasHelpObject[1].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f+125);
			MasHelpObject[3].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f+122);
			
			Index_Help = 16;
			break;

		case 20:
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai16"];
			Index_Help = 21;
			break;
		case 21:
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai17"];
			Index_Help = 22;
			break;
		case 22:
			UI_TextHelp2.SetActive(false);
			// Resumes normal speed after the pause at step 19. Step 23 then waits in
			// UpdateTraining for the slow-motion skill.
			Time.timeScale = 1;
			Index_Help = 23;
			break;

		case 24:
			UI_TextHelp2.SetActive(false);
			
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai19"];
			Index_Help = 25;
			
			// At this step the markers follow the lead clone's z instead of a fixed offset, and
			// they mark column 1 for step 25.
			MasHelpObject[0].transform.position = new Vector3(-12.01f,0.2f,Active_Player.transform.position.z+3);
			MasHelpObject[2].transform.position = new Vector3(-12.01f,0.2f,Active_Player.transform.position.z);

			break;
		}

	}

	/// <summary>
	/// Tears the level down before loading a selection scene. Campaign types 0 and 1 go back to
	/// Select_Scene; any other type goes to Select_Campany.
	/// </summary>
	public void But_Exit()
	{
		Start_Game = false;
		Destroy_Level ();
		
		GameObject.Find ("MGForever").GetComponent<Manager_Title>().ShowPagesReklama();

		if ((StaticInfo.Type_Campany==0)||(StaticInfo.Type_Campany==1))
		{
			Application.LoadLevel ("Select_Scene");
		}
		else
		{
			Application.LoadLevel ("Select_Campany");
		}
	}


	
	/// <summary>
	/// Advances Current_Level in both modes. Training loads Game_Scene again, while other modes
	/// rebuild the next level in this scene through ReGenLevel.
	/// </summary>
	public void But_Next()
	{
		if (Training)
		{
			
			Start_Game = false;
			Destroy_Level ();
			StaticInfo.Current_Level++;
			GameObject.Find ("MGForever").GetComponent<Manager_Title>().ShowPagesReklama();
			Application.LoadLevel ("Game_Scene");
			ShowRecord();
		}
		else
		{
			StaticInfo.Current_Level++;
			GameObject.Find ("MGForever").GetComponent<Manager_Title>().ShowPagesReklama();
			ReGenLevel ();
			ShowRecord();
		}
	}

	
	/// <summary>
	/// Training fixes the level to 1 and sets BlockControl, so only the tutorial input path runs.
	/// The level is built first, then the labels are filled. The sound and music labels use the
	/// same reversed wording as the toggle methods.
	/// </summary>
	private void Start()
	{
		if (Training)
		{
			StaticInfo.Current_Level = 1;
			BlockControl = true;
		}

		GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlayMusic(0);

		Generation_Level (StaticInfo.Current_Level);
		UI_TitleMenu.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Menu_Win"];
		GameObject.Find("but_SelfDestroy").transform.FindChild("Text_SelfDestroy").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Menu"];
		UI_MenuWindow.transform.FindChild ("Text").GetComponent<UnityEngine.UI.Text> ().text = StaticInfo.RusEngText ["Menu"];
	
		if (StaticInfo.SoundEnable>0)
		{
			UI_MenuWindow.transform.FindChild("Button").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["SoundOFF"];
		}
		else
		{
			UI_MenuWindow.transform.FindChild("Button").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["SoundON"];
		}
		
		if (StaticInfo.MusicEnable>0)
		{
			UI_MenuWindow.transform.FindChild("Button2").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["MusicOFF"];
		}
		else
		{
			UI_MenuWindow.transform.FindChild("Button2").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["MusicON"];
		}
		
		// The restart label is set only outside training.
		if (!Training)
		{
			UI_MenuWindow.transform.FindChild("Button3").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Restart"];
		}

		UI_MenuWindow.transform.FindChild("Button4").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Sdat"];

		if (Training)
		{
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai0"];
			UI_TextHelp2.transform.FindChild("Text").gameObject.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Tap"];
		}
	}
	
	#region Generation All Level
	/// <summary>
	/// NumerLevel is 1-based, so level 1 reads entry 0 of the saved level info. Type 0 reads the
	/// lab list, type 1 reads the main list, and type 2 keeps whatever OldCountStars already holds.
	/// </summary>
	public void Generation_Level(int NumerLevel)
	{
		MeshRenderer mshr;
		Material mt;
		int KolWall;
		int KolWall2;
		int KolWall3;

		switch (StaticInfo.Type_Campany)
		{
		case 0:
			OldCountStars = StaticInfo.Mas_LevelsLabInfo[NumerLevel-1].CountStars;
			break;
		case 1:
			OldCountStars = StaticInfo.Mas_LevelsInfo[NumerLevel-1].CountStars;
			break;
		}

		
		// The ground is sized from WidthLevel and HeightLevel as they stand after Gen returns.
		Mas_Level = Generation_Lev.Gen (this,NumerLevel);
		Ground = (GameObject)Instantiate (Pre_Ground, new Vector3(0,0,0), Pre_Ground.transform.rotation);
		mshr = Ground.GetComponent<MeshRenderer> ();
		mt = mshr.material;
		// Texture tiling equals the plane's scale, giving one texture repeat per unit. For
		// example, width 15 and height 100 give a 15 by 160 plane tiled 15 by 160 times.
		mt.SetTextureScale ("_MainTex", new Vector2 (WidthLevel,HeightLevel+60));
		Ground.transform.localScale = new Vector3(WidthLevel, HeightLevel+60, 1);


		// Reading .material gives each wall renderer its own material instance, so this colour and
		// the later _LineRemove values are set per wall.
		for (KolWall = 0;KolWall < AllBlueWall.Count;KolWall++)
		{
			mshr = AllBlueWall[KolWall].GetComponent<MeshRenderer> ();
			mt = mshr.material;
			mt.SetVector("_ColorFire",new Vector4(0.6f,0,1,1));
		}
		
		for (KolWall2 = 0;KolWall2 < AllGreenWall.Count;KolWall2++)
		{
			mshr = AllGreenWall[KolWall2].GetComponent<MeshRenderer> ();
			mt = mshr.material;
			mt.SetVector("_ColorFire",new Vector4(0,0.9f,1,1));
		}
		
		for (KolWall3 = 0;KolWall3 < AllRedWall.Count;KolWall3++)
		{
			mshr = AllRedWall[KolWall3].GetComponent<MeshRenderer> ();
			mt = mshr.material;
			mt.SetVector("_ColorFire",new Vector4(1,0.8f,0.2f,1));
		}

		// Clears any pause or slow motion left over from the previous round.
		Time.timeScale = 1;
		
		// A change of 0 only redraws the counters. UpdateCountPS and UpdateCountMoney skip the
		// floating indicator when the change is 0.
		UpdateCountClone (0);
		UpdateCountMoney (0);
		UpdateCountPS (0);
		
		if (StaticInfo.Type_Campany==1)
		{
			UI_TitleLevel.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.Mas_NameLevel[StaticInfo.Current_Level-1];
		}

		if (StaticInfo.Type_Campany == 0)
		{
			UI_TitleLevel.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Lab_Laboratory"]+StaticInfo.Current_Level.ToString();
		}

		if (StaticInfo.Type_Campany == 2)
		{
			// The series title counts from 1, so Save_Seria_Complete 0 is shown as 1.
			UI_TitleLevel.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Isp_Isp"]+(StaticInfo.Save_Seria_Complete+1).ToString();
		}

		UI_TitleLevel.GetComponent<TitleLevelControl>().Scalar = 0;

		if (Training)
		{
			UI_TitleLevel.SetActive(false);
		}
	}
	#endregion

	#region Regeneration Level
	/// <summary>
	/// The old level and clones are destroyed before Generation_Level builds the new one.
	/// Start_Game is cleared afterwards, so the next tap must start a run on row 2.
	/// </summary>
	public void ReGenLevel()
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title>().ShowPagesReklama();
		Menu_EndRound.SetActive (false);
		Destroy_Level ();
		Generation_Level (StaticInfo.Current_Level);
		Start_Game = false;
	}
	#endregion

	#region Destroy_Level
	/// <summary>
	/// Resets the money counts to 0, destroys the ground, the generated level through
	/// Generation_Lev.DestroyGen and every clone. Active_Player is cleared so that it no longer
	/// points at a destroyed clone.
	/// </summary>
	public void Destroy_Level()
	{
		MaxCountMoney = 0;
		CountMoney = 0;
		Destroy(Ground);
		Generation_Lev.DestroyGen (this);
		Active_Player = null;
		for (int B = 0;B<Mas_Player.Count;B++)
		{
			// Unity's == null also reports clones already destroyed elsewhere, so only live clones
			// are passed to Destroy.
			if (Mas_Player[B]!=null)
			{
				Destroy(Mas_Player[B]);
			}
		}
		Mas_Player.Clear ();
	}
	#endregion

	#region Touch_Control
	public void TouchControl()
	{


	}
	#endregion

	#region CreateModule
    /// <summary>
    /// Maps a screen point to a grid cell and either starts the run or spawns a clone. Before the
    /// start, only a tap on row 2 counts. During play, the tap must lie within 3 units of
    /// PlaneClone along z, on a column no clone holds, over a cell that Person.isWillMove accepts
    /// on the lead clone's row.
    /// </summary>
    private void CreateModule(Vector3 Pos)
	{
		if (CountClones>0)
		{
			Ray ray = cam.ScreenPointToRay(Pos);
			// Intersects the tap ray with the floor plane y = 0; the ray length is the camera
			// height divided by the ray's vertical slope.
			Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs(cam.transform.position.y / ray.direction.y);
			// Cells are 2 units wide, with column 7 at x 0: x 0 gives floor(0.5 + 7) = 7, x -14
			// gives 0 and x 14 gives 14. Rows add HeightLevel/2, so with HeightLevel 100, z 0 is
			// row 50.
			Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1)/2 + 7),Mathf.Floor((hitPoint.z+1)/2)+HeightLevel/2);

			// Columns outside 0 to 14 are ignored. Rows are not range checked here.
			if ((Cor_Cell.x<0)||(Cor_Cell.x>14))
			{
				return;
			}

			bool CanAdd = true;
			// Compares whole column numbers, so a column that already holds any clone cannot take
			// another.
			for (int h = 0;h<Mas_Player.Count;h++)
			{
				if ((int)Mas_Player[h].GetComponent<Person>().OldCoordCell.x == (int)Cor_Cell.x)
				{
					CanAdd = false;
				}
			}
			if (!CanAdd)
			{
				return;
			}

			// This branch needs Start_Game set and the start branch below needs it clear, so one
			// tap never both starts a run and spawns a clone.
			if ((Active_Player!=null)&&(Start_Game))
			{


				if (Mathf.Abs(hitPoint.z - PlaneClone.transform.position.z) < 3)
				{
					if (Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell.x!= Cor_Cell.x)
					{
						
						// The target cell is tested on the lead clone's current row,
						// OldCoordCell.y.
						if (Person.isWillMove(Mas_Level[(int)Cor_Cell.x,(int)Active_Player.GetComponent<Person>().OldCoordCell.y].Type))
						{
		//Игра
							Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, Active_Player.transform.position.z), PrePlayer.transform.rotation));
							// Copying Scalar, Start_Move, Speed, Dir and the target row makes the
							// new clone move in step with the lead clone. Only the column differs,
							// and its world x is (Cor_Cell.x - WidthLevel/2) * 2.
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().OldCoordCell.y);
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Scalar = Active_Player.GetComponent<Person>().Scalar;
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Start_Move = Active_Player.GetComponent<Person>().Start_Move;
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().NewCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().NewCoordCell.y);
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Speed = Active_Player.GetComponent<Person>().Speed;
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Dir = Active_Player.GetComponent<Person>().Dir;
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = MaxSpeedFromLevel;
							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().XYOld = Active_Player.transform.position;

							Mas_Player[Mas_Player.Count-1].GetComponent<Person>().ScaleSt = 0.9f;

							// The previous active clone drops to half size and the newcomer starts at
							// 0.9; Person then grows both back to full size.
							Active_Player.GetComponent<Person>().ScaleSt = 0.5f;
							UpdateCountClone(-1);
							GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(1,0);
						}
					}
				}
			}
  
			// World z of row 2 is (-HeightLevel/2 + 2) * 2; for example, -96 with HeightLevel 100.
			if ((Start_Game == false)&&(Cor_Cell.y == 2))
			{
				Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, (- HeightLevel/2 + Cor_Cell.y) * 2), PrePlayer.transform.rotation));
				Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
				Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Cor_Cell.y);
				Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = MaxSpeedFromLevel;

				// Only the first clone of a run has CloneScalar and the play material set here;
				// the branching code above does not set them.
				Mas_Player[Mas_Player.Count-1].GetComponent<Person>().CloneScalar = 1;
				Mas_Player[Mas_Player.Count-1].GetComponent<MeshRenderer>().material = matPlayerPlay;
				Start_Game = true;
				UpdateCountClone(-1);
			}
		}

	}
	#endregion
	
	#region  DestroyBoxMoney

	/// <summary>
	/// Collects money around a tap. The ray is cut at the plane y = 2 instead of the floor. Nine
	/// samples, offset by -1, 0 and +1 world units in x and z, are then mapped to cells, so a tap
	/// up to half a cell away from a money cell still reaches it.
	/// </summary>
	private void DestroyBoxMoney(Vector3 Pos)
	{
		Ray ray = cam.ScreenPointToRay(Pos);
		Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs((cam.transform.position.y-2) / ray.direction.y);


		for (int X = -1;X<2;X++)
		{
			for (int Z = -1;Z<2;Z++)
			{
				Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1+X)/2 + 7),Mathf.Floor((hitPoint.z+1+Z)/2)+HeightLevel/2);

				// Unlike CreateModule, rows are range checked here too. The return leaves the
				// whole method, so samples after an off-grid one are not tried.
				if ((Cor_Cell.x<0)||(Cor_Cell.x>14)||(Cor_Cell.y<0)||(Cor_Cell.y>=HeightLevel))
				{
					return;
				}

				if (Start_Game)
				{
					// Type 9 cells hold money. Type is set to 0 first, so a second sample landing
					// on the same cell does nothing and the money is counted once.
					if (Mas_Level[(int)Cor_Cell.x,(int)Cor_Cell.y].Type == 9)
					{
						Mas_Level[(int)Cor_Cell.x,(int)Cor_Cell.y].Type = 0;
						Mas_Money.Remove(Mas_Level[(int)Cor_Cell.x,(int)Cor_Cell.y].Obj);
						DestroyObject(Mas_Level[(int)Cor_Cell.x,(int)Cor_Cell.y].Obj);
						Instantiate (Pre_BoomCell, new Vector3 ((Cor_Cell.x-WidthLevel/2) * 2, 1, (Cor_Cell.y-HeightLevel/2) * 2), Pre_BoomCell.transform.rotation);

						GameObject Obj2  = (GameObject)Instantiate (Pre_BoomMoney, new Vector3 ((Cor_Cell.x-WidthLevel/2) * 2, 1, (Cor_Cell.y-HeightLevel/2) * 2), Pre_BoomMoney.transform.rotation);
						Obj2.transform.localScale = new Vector3(0.6f,0.6f,0.6f);

						GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(3,0);
						UpdateCountMoney(1);
					}
				}
			}
		}
	}
	#endregion

	#region InputControl
	/// <summary>
	/// Input for normal play, skipped while the pause menu is showing. Escape destroys all clones
	/// during a run and leaves the level before one.
	/// </summary>
	private void InputControl()
	{
		if (Menu_Visible) { return;}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (Start_Game)
			{
				ToSelfDestroyAll();
			}
			else
			{
				But_Exit();
			}
		}

		//---carying touch by touch
		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch touch = Input.touches[i];
			// Only the first frame of each touch counts. Each new touch is passed to both
			// CreateModule and DestroyBoxMoney with the same point, so one tap can spawn a clone
			// and also collect money.
			if (touch.phase == TouchPhase.Began)
			{
				Vector2 touchPosition = touch.position;
				Vector3 fp = new Vector3(touchPosition.x, touchPosition.y, 0);
				CreateModule(fp);
				DestroyBoxMoney(fp);
			}
		}
	}
	#endregion 

	#region  CreateInTraining
	/// <summary>
	/// Tutorial version of CreateModule. Each accepting step takes taps on a single column only (4,
	/// 1, 13, then 13 or 7, then the other of those two, then 1), spawns clones with MaxSpeed 3,
	/// and then advances Index_Help and sets the time scale. Taps at other steps or on other
	/// columns are ignored.
	/// </summary>
	private void CreateInTraining(Vector3 Pos)
	{

		if (Index_Help==1)
		{
			Ray ray = cam.ScreenPointToRay(Pos);
			Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs(cam.transform.position.y / ray.direction.y);
			Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1)/2 + 7),Mathf.Floor((hitPoint.z+1)/2)+HeightLevel/2);
				
			if ((Cor_Cell.x<0)||(Cor_Cell.x>14))
			{
				return;
			}

			if ((int)Cor_Cell.x!=4)
			{
				return;
			}

			if (Start_Game)
			{

				
				// The z window here is 2 units, narrower than the 3 units in CreateModule, and no
				// isWillMove test is made.
				if (Mathf.Abs(hitPoint.z - PlaneClone.transform.position.z) < 2)
				{
					if (Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell.x!= Cor_Cell.x)
					{
						//Игра
						Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, Active_Player.transform.position.z), PrePlayer.transform.rotation));
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().OldCoordCell.y);
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Scalar = Active_Player.GetComponent<Person>().Scalar;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Start_Move = Active_Player.GetComponent<Person>().Start_Move;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().NewCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().NewCoordCell.y);
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Speed = Active_Player.GetComponent<Person>().Speed;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = 3;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Dir = Active_Player.GetComponent<Person>().Dir;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().XYOld = Active_Player.transform.position;
					
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().ScaleSt = 0.9f;
					
						Active_Player.GetComponent<Person>().ScaleSt = 0.5f;
						UpdateCountClone(-1);
					}
				}
			}
			
			if ((Start_Game == false)&&(Cor_Cell.y == 2))
			{
				Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, (- HeightLevel/2 + Cor_Cell.y) * 2), PrePlayer.transform.rotation));
				Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
				Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Cor_Cell.y);
				Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = 3;
			
				Mas_Player[Mas_Player.Count-1].GetComponent<Person>().CloneScalar = 1;
				Mas_Player[Mas_Player.Count-1].GetComponent<MeshRenderer>().material = matPlayerPlay;
				Start_Game = true;
				UpdateCountClone(-1);

				// Starting the run moves the tutorial to step 2, which UpdateTraining watches.
				Index_Help = 2;
				UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai2"];

				GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(1,0);
			}
		}

		if (Index_Help == 4)
		{

			Ray ray = cam.ScreenPointToRay(Pos);
			Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs(cam.transform.position.y / ray.direction.y);
			Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1)/2 + 7),Mathf.Floor((hitPoint.z+1)/2)+HeightLevel/2);
			
			if ((Cor_Cell.x<0)||(Cor_Cell.x>14))
			{
				return;
			}
			
			if (((int)Cor_Cell.x!=1)||(Start_Game == false))
			{
				return;
			}


			if (Mathf.Abs(hitPoint.z - PlaneClone.transform.position.z) < 2)
			{
				if (Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell.x!= Cor_Cell.x)
				{
					//Игра

					Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, Active_Player.transform.position.z), PrePlayer.transform.rotation));
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().OldCoordCell.y);
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Scalar = Active_Player.GetComponent<Person>().Scalar;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Start_Move = Active_Player.GetComponent<Person>().Start_Move;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().NewCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().NewCoordCell.y);
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Speed = Active_Player.GetComponent<Person>().Speed;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = 3;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Dir = Active_Player.GetComponent<Person>().Dir;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().XYOld = Active_Player.transform.position;

					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().ScaleSt = 0.9f;
					
					Active_Player.GetComponent<Person>().ScaleSt = 0.5f;
					UpdateCountClone(-1);

					Index_Help = 5;
					UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai5"];

					// Ends the near-stop that UpdateTraining set when step 2 was passed.
					Time.timeScale = 1;
					GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(1,0);
				}
			}
			
		}


		if (Index_Help == 12)
		{
			

			Ray ray = cam.ScreenPointToRay(Pos);
			Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs(cam.transform.position.y / ray.direction.y);
			Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1)/2 + 7),Mathf.Floor((hitPoint.z+1)/2)+HeightLevel/2);
			
			if ((Cor_Cell.x<0)||(Cor_Cell.x>14))
			{
				return;
			}
			
			if (((int)Cor_Cell.x!=13)||(Start_Game == false))
			{
				return;
			}
			
			if (Mathf.Abs(hitPoint.z - PlaneClone.transform.position.z) < 2)
			{
				if (Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell.x!= Cor_Cell.x)
				{
					//Игра
					
					Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, Active_Player.transform.position.z), PrePlayer.transform.rotation));
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().OldCoordCell.y);
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Scalar = Active_Player.GetComponent<Person>().Scalar;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Start_Move = Active_Player.GetComponent<Person>().Start_Move;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().NewCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().NewCoordCell.y);
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Speed = Active_Player.GetComponent<Person>().Speed;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = 3;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Dir = Active_Player.GetComponent<Person>().Dir;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().XYOld = Active_Player.transform.position;

					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().ScaleSt = 0.9f;
					Active_Player.GetComponent<Person>().ScaleSt = 0.5f;
					UpdateCountClone(-1);
					
					Index_Help = 13;
					UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai5"];

					Time.timeScale = 1;

					GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(1,0);
				}
			}
			
		}



		if (Index_Help == 16)
		{
			
			
			Ray ray = cam.ScreenPointToRay(Pos);
			Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs(cam.transform.position.y / ray.direction.y);
			Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1)/2 + 7),Mathf.Floor((hitPoint.z+1)/2)+HeightLevel/2);
			
			if ((Cor_Cell.x<0)||(Cor_Cell.x>14))
			{
				return;
			}
			
			// Step 16 accepts column 13 or column 7. The column taken sets step 17 or 18, and that
			// step then waits for the other column.
			if ((((int)Cor_Cell.x!=13)&&((int)Cor_Cell.x!=7))||(Start_Game == false))
			{
				return;
			}
			
			if (Mathf.Abs(hitPoint.z - PlaneClone.transform.position.z) < 2)
			{
				if (Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell.x!= Cor_Cell.x)
				{
					//Игра
					
					Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, Active_Player.transform.position.z), PrePlayer.transform.rotation));
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().OldCoordCell.y);
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Scalar = Active_Player.GetComponent<Person>().Scalar;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Start_Move = Active_Player.GetComponent<Person>().Start_Move;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().NewCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().NewCoordCell.y);
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Speed = Active_Player.GetComponent<Person>().Speed;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = 3;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Dir = Active_Player.GetComponent<Person>().Dir;
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().XYOld = Active_Player.transform.position;
					
					Mas_Player[Mas_Player.Count-1].GetComponent<Person>().ScaleSt = 0.9f;
					Active_Player.GetComponent<Person>().ScaleSt = 0.5f;
					UpdateCountClone(-1);
					
					// The if blocks for steps 17 and 18 below run in this same call and see the
					// new step. Their column test rejects this tap, because each wants the column
					// not yet used.
					if ((int)Cor_Cell.x==7)
					{
					Index_Help = 17;

						MasHelpObject[1].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
						MasHelpObject[3].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
					}

					if ((int)Cor_Cell.x==13)
					{
						Index_Help = 18;
	
						MasHelpObject[0].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
						MasHelpObject[2].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
				
					}


					
					GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(1,0);
				}
			}
			
		}

		if (Index_Help == 17)
		{
			
			
			Ray ray = cam.ScreenPointToRay(Pos);
			Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs(cam.transform.position.y / ray.direction.y);
			Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1)/2 + 7),Mathf.Floor((hitPoint.z+1)/2)+HeightLevel/2);
			
			if ((Cor_Cell.x<0)||(Cor_Cell.x>14))
			{
				return;
			}
			
			if ((int)Cor_Cell.x!=13)
			{
				return;
			}
			
			if (Start_Game)
			{
				if (Mathf.Abs(hitPoint.z - PlaneClone.transform.position.z) < 2)
				{
					if (Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell.x!= Cor_Cell.x)
					{
						//Игра
						
						Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, Active_Player.transform.position.z), PrePlayer.transform.rotation));
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().OldCoordCell.y);
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Scalar = Active_Player.GetComponent<Person>().Scalar;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Start_Move = Active_Player.GetComponent<Person>().Start_Move;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().NewCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().NewCoordCell.y);
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Speed = Active_Player.GetComponent<Person>().Speed;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = 3;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Dir = Active_Player.GetComponent<Person>().Dir;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().XYOld = Active_Player.transform.position;
						
	
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().ScaleSt = 0.9f;
	
						Active_Player.GetComponent<Person>().ScaleSt = 0.5f;
						UpdateCountClone(-1);
						
						Index_Help = 19;
						// Both orders of the two taps meet at step 19 and resume normal speed.
						Time.timeScale = 1;
						UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai5"];
						
						MasHelpObject[0].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
						MasHelpObject[2].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
						
						GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(1,0);

					}
				}
			}
		}

		if (Index_Help == 18)
		{
			
			
			Ray ray = cam.ScreenPointToRay(Pos);
			Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs(cam.transform.position.y / ray.direction.y);
			Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1)/2 + 7),Mathf.Floor((hitPoint.z+1)/2)+HeightLevel/2);
			
			if ((Cor_Cell.x<0)||(Cor_Cell.x>14))
			{
				return;
			}
			
			if ((int)Cor_Cell.x!=7)
			{
				return;
			}
			
			if (Start_Game)
			{
				if (Mathf.Abs(hitPoint.z - PlaneClone.transform.position.z) < 2)
				{
					if (Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell.x!= Cor_Cell.x)
					{
						//Игра
						
						Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, Active_Player.transform.position.z), PrePlayer.transform.rotation));
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().OldCoordCell.y);
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Scalar = Active_Player.GetComponent<Person>().Scalar;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Start_Move = Active_Player.GetComponent<Person>().Start_Move;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().NewCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().NewCoordCell.y);
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Speed = Active_Player.GetComponent<Person>().Speed;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = 3;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Dir = Active_Player.GetComponent<Person>().Dir;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().XYOld = Active_Player.transform.position;
						
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().ScaleSt = 0.9f;
						Active_Player.GetComponent<Person>().ScaleSt = 0.5f;
						UpdateCountClone(-1);
						
						Index_Help = 19;
						Time.timeScale = 1;
						UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai5"];

						MasHelpObject[1].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
						MasHelpObject[3].transform.position = new Vector3(+0.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
						
						GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(1,0);
					}
				}
			}
		}

		if (Index_Help == 25)
		{
			
			
			Ray ray = cam.ScreenPointToRay(Pos);
			Vector3 hitPoint= cam.transform.position + ray.direction * Mathf.Abs(cam.transform.position.y / ray.direction.y);
			Vector2 Cor_Cell = new Vector2(Mathf.Floor((hitPoint.x+1)/2 + 7),Mathf.Floor((hitPoint.z+1)/2)+HeightLevel/2);
			
			if ((Cor_Cell.x<0)||(Cor_Cell.x>14))
			{
				return;
			}
			
			if ((int)Cor_Cell.x!=1)
			{
				return;
			}
			
			if (Start_Game)
			{
				if (Mathf.Abs(hitPoint.z - PlaneClone.transform.position.z) < 2)
				{
					if (Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell.x!= Cor_Cell.x)
					{
						//Игра
						
						Mas_Player.Add((GameObject)Instantiate(PrePlayer, new Vector3((- WidthLevel/2 + Cor_Cell.x) * 2, 1, Active_Player.transform.position.z), PrePlayer.transform.rotation));
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().M = this;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().OldCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().OldCoordCell.y);
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Scalar = Active_Player.GetComponent<Person>().Scalar;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Start_Move = Active_Player.GetComponent<Person>().Start_Move;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().NewCoordCell = new Vector2(Cor_Cell.x,Active_Player.GetComponent<Person>().NewCoordCell.y);
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Speed = Active_Player.GetComponent<Person>().Speed;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().MaxSpeed = 3;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().Dir = Active_Player.GetComponent<Person>().Dir;
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().XYOld = Active_Player.transform.position;
						
						Mas_Player[Mas_Player.Count-1].GetComponent<Person>().ScaleSt = 0.9f;
						Active_Player.GetComponent<Person>().ScaleSt = 0.5f;
						UpdateCountClone(-1);
						
						Index_Help = 26;
						// Last tutorial tap. The game runs at a tenth of normal speed, the help
						// texts are hidden, and markers 1 and 3 move to x 100, off the grid.
						Time.timeScale = 0.1f;
						UI_TextHelp.gameObject.SetActive(false);
						UI_TextHelp2.SetActive(false);

						
						MasHelpObject[1].transform.position = new Vector3(+100.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
						MasHelpObject[3].transform.position = new Vector3(+100.01f,0.2f,(-HeightLevel/2  + 2) * 2f);
						
						GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(1,0);
					}
				}
			}
		}
	}
	#endregion

	#region InputControlTraining
	/// <summary>
	/// Training input, skipped while the menu is showing. Each new touch goes only to
	/// CreateInTraining, so money collection and Escape are not handled here.
	/// </summary>
	private void InputControlTraining()
	{
		if (Menu_Visible) { return;}
		
		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch touch = Input.touches[i];
			if (touch.phase == TouchPhase.Began)
			{
				Vector2 touchPosition = touch.position;
				Vector3 fp = new Vector3(touchPosition.x, touchPosition.y, 0);
				CreateInTraining (fp);
			}
		}
	}
	#endregion
	#region UpdateTraining
	/// <summary>
	/// Stops the tutorial at fixed distances past the start row: 22, 36, 74, 122 and 170 units. At
	/// each one, time nearly stops (0.001), a help text and the continue button appear, and the
	/// step advances so the check fires only once.
	/// </summary>
	private void UpdateTraining()
	{
		if (Index_Help==2)
		{
			// Step 2 watches the first clone in the list. The later steps watch Active_Player and
			// are skipped while it is null.
			if (Mas_Player[0].transform.position.z> (- HeightLevel/2  + 2) * 2f+22)
			{
				Time.timeScale = 0.001f;
				UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai3"];
				UI_TextHelp2.SetActive(true);
				Index_Help = 3;
			}
		}


		if (Index_Help==5)
		{
			if (Active_Player!=null)
			{


			if (Active_Player.transform.position.z> (- HeightLevel/2  + 2) * 2f+36)
			{
				Time.timeScale = 0.001f;
				UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai6"];
				UI_TextHelp2.SetActive(true);
				Index_Help = 6;
			}
			}
		}

		if (Index_Help==9)
		{
			if (Active_Player!=null)
			{
				if (Active_Player.transform.position.z> (- HeightLevel/2  + 2) * 2f+74)
				{
					Time.timeScale = 0.001f;
					UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai9"];
					UI_TextHelp2.SetActive(true);
					Index_Help = 10;
				}
			}
		}

		if (Index_Help==13)
		{
			if (Active_Player!=null)
			{
				if (Active_Player.transform.position.z> (- HeightLevel/2  + 2) * 2f+122)
				{
					Time.timeScale = 0.001f;
					UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai12"];
					UI_TextHelp2.SetActive(true);
					Index_Help = 14;
				}
			}
		}

		if (Index_Help==19)
		{
			if (Active_Player!=null)
			{
				if (Active_Player.transform.position.z> (- HeightLevel/2  + 2) * 2f+170)
				{
					Time.timeScale = 0.001f;
					UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai15"];
					UI_TextHelp2.SetActive(true);
					Index_Help = 20;
				}
			}
		}



		// The skill timer starts at 2 real seconds, so this window catches it about one second
		// into the slow motion. Time then stops fully, and the skill timer holds too because
		// deltaTime is 0.
		if ((Index_Help == 23)&&(TimeSkill4>0.8f)&&(TimeSkill4<1.2f))
		{

			Time.timeScale = 0;
			UI_TextHelp.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Trai18"];
			UI_TextHelp2.SetActive(true);
			Index_Help = 24;
		}
	}
	#endregion
	#region Move_Camera
	/// <summary>
	/// Runs every frame. It updates the wall shaders, plays the intro camera move before the start,
	/// and during a run picks the lead clone, follows it and positions PlaneClone. With no clones
	/// left during a run, it calls TestToLose.
	/// </summary>
	private void MoveCamera()
	{
		MeshRenderer mshr;
		Material mt;
		

		for (int X = 0;X<AllBlueWall.Count;X++)
		{
			mshr = AllBlueWall[X].GetComponent<MeshRenderer> ();
			mt = mshr.material;
			// Each wall's _LineRemove is set 22 units ahead of the camera along z.
			mt.SetFloat("_LineRemove",cam.transform.position.z+22);
		}
		
		for (int Z = 0;Z<AllGreenWall.Count;Z++)
		{
			mshr = AllGreenWall[Z].GetComponent<MeshRenderer> ();
			mt = mshr.material;
			mt.SetFloat("_LineRemove",cam.transform.position.z+22);
		}
		
		for (int H = 0;H<AllRedWall.Count;H++)
		{
			mshr = AllRedWall[H].GetComponent<MeshRenderer> ();
			mt = mshr.material;
			mt.SetFloat("_LineRemove",cam.transform.position.z+22);
		}
		
		// The first two Mas_Walls get _LineRemove = 1.5 - 1.7 * TimeWall, which falls from 1.5 to
		// about -0.2 over one second of scaled time and then restarts. For example, TimeWall 0.5
		// gives 0.65.
		if (Mas_Walls.Count>1)
		{
			TimeWall += Time.deltaTime;
			mshr = Mas_Walls[0].GetComponent<MeshRenderer> ();
			mt = mshr.material;
			mt.SetFloat("_LineRemove",1.5f - 1.7f * TimeWall);
			
			mshr = Mas_Walls[1].GetComponent<MeshRenderer> ();
			mt = mshr.material;
			mt.SetFloat("_LineRemove",1.5f - 1.7f * TimeWall);
			
			if (TimeWall>1)
			{
				TimeWall = 0;
			}	
		}
		
		//Перемещение камеры при старте
		if (!Start_Game)
		{
			if (PreCamMove<1)
			{
				PreCamMove += Time.deltaTime;
			}
			else
			{
				PreCamMove = 1;
			}
			// PreCamMove 0 puts the camera at height 39 looking straight down (90 degrees). At 1,
			// it sits at height 29, tilted to 70 degrees.
			cam.transform.position = new Vector3(0,39 - 10*PreCamMove ,cam.transform.position.z);
			cam.transform.rotation = Quaternion.Euler(new Vector3(90-PreCamMove*20,0,0));
		}

		//Движение камеры
		if ((Mas_Player.Count > 0)&&(Start_Game))
		{
			
			int Poz = -1;
			float TopSpeed = -100;
			
			// The clone with the highest MaxSpeed leads. The comparison is strict, so a tie goes
			// to the earliest clone in the list.
			for (int iu = 0;iu<Mas_Player.Count;iu++)
			{
				if (Mas_Player[iu].GetComponent<Person>().MaxSpeed>TopSpeed)
				{
					Poz = iu;
					TopSpeed = Mas_Player[iu].GetComponent<Person>().MaxSpeed;
				}
			}

			// Active_Player is chosen here each frame, so the input and training checks later in
			// Update use this frame's lead clone.
			Active_Player = Mas_Player[Poz];
			
			// Closes 16% of the remaining gap per frame toward one unit behind the lead clone.
			// With the lead 12 units ahead, the camera moves (12 - 1) * 0.16 = 1.76. The rate is
			// per frame, not per second.
			cam.transform.position = cam.transform.position + new Vector3(0 ,0,(Mas_Player[Poz].transform.position.z-cam.transform.position.z-1)*0.16f );

				Material mtr;
				mtr = ParticleSys.GetComponent<ParticleSystemRenderer>().material;
				// The texture offset follows the lead clone's speed. The integer part of Speed /
				// 10 * 10 is multiplied by 0.1 and capped at 0.9, so a value of 7 gives 0.7.
				float Res = ((int)(Active_Player.GetComponent<Person>().Speed / 10 * 10)) * 0.1f;
			if (Res>0.9)
			{
				Res = 0.9f;
			}
				mtr.mainTextureOffset = new Vector2(Res,1);

				ParticleSys.transform.position = new Vector3(0,2.5f,cam.transform.position.z+10);

			PlaneClone.SetActive(true);
			// PlaneClone follows the lead clone along z, and CreateModule accepts branch taps only
			// near it.
			PlaneClone.transform.position = new Vector3(0, 0.1f,Mas_Player[Poz].transform.position.z);
		}
		else
		{
			Material mtr;
			mtr = ParticleSys.GetComponent<ParticleSystemRenderer>().material;
			mtr.mainTextureOffset = new Vector2(0.1f,1);
			ParticleSys.transform.position = new Vector3(0,2.5f,cam.transform.position.z+10);

			
			PlaneClone.SetActive(false);
			if (Start_Game)
			{
				// A started run with no clones left is a loss.
				TestToLose();
			}
		}
		
	}
	#endregion

	#region SkillTimes
	/// <summary>
	/// Slow-motion skill. It fires when every clone has ToDie set and none has EndLastSh, at least
	/// one clone exists, a clone can still be placed, the player has a PS and no skill is running.
	/// It spends one PS outside training, sets timeScale to 0.1 for 2 real seconds and then
	/// restores 1.
	/// </summary>
	private void SkillTimes()
	{
		
		if (!Start_Game) { return;}

		List<GameObject> Lists = new List<GameObject>();
		bool CSkill4 = true;
		for (int i = 0;i<Mas_Player.Count;i++)
		{
			if ((!Mas_Player[i].GetComponent<Person>().ToDie)||(Mas_Player[i].GetComponent<Person>().EndLastSh))
			{
				CSkill4 = false;
			}
			else
			{
				Lists.Add(Mas_Player[i]);
			}
		}
		
		if (Mas_Player.Count<1)
		{
			CSkill4 = false;
		}
		if (CountClones<1)
		{
			CSkill4 = false;
		}
		
		if (CSkill4&&(StaticInfo.CountPSPlayer>0)&&(TimeSkill4==0))
		{
			if (!Training)
			{
				UpdateCountPS(-1);
			}
			GameObject.Find ("MGForever").GetComponent<Manager_Title>().PlaySound(4,0);
			SystemBuff.GetComponent<ScriptBuff>().AddBuff(StaticInfo.RusEngText["TSkill4"],2);
			Time.timeScale = 0.1f;
			TimeSkill4 = 2;
			
			for (int i = 0;i<Lists.Count;i++)
			{
				// Marks these clones so that the same clones cannot fire the skill a second time.
				Lists[i].GetComponent<Person>().EndLastSh = true;
			}
		}
		
		if (TimeSkill4>0)
		{
			if (Time.timeScale!=0)
			{
				// deltaTime is scaled, so dividing by timeScale counts real time: at 0.1, a step
				// of 0.0016 becomes 0.016. At timeScale 0, deltaTime is 0 and the timer holds.
				TimeSkill4 -= Time.deltaTime * (1 / Time.timeScale);
			}
			else
			{
				TimeSkill4 -= Time.deltaTime;
			}
		}
		else
			if (TimeSkill4<0)
		{
			// Once the timer falls below 0, it is cleared and timeScale goes back to 1.
			TimeSkill4 = 0;
			Time.timeScale = 1;
		}

	}

	#endregion

	/// <summary>
	/// Outside training, the rank panel is moved first; then MoveCamera runs, then the training
	/// checks or the meter update, then input and the skill. MoveCamera comes before input, so taps
	/// use this frame's lead clone and PlaneClone position.
	/// </summary>
	private void Update () 
	{
		if (!Training)
		{
			if (ShowRecordPanel)
			{
				// Slides 4 units per frame toward x -90 while the panel is shown and toward x 120
				// while it is hidden.
				if (UI_Record.GetComponent<RectTransform>().anchoredPosition.x > -90)
				{
					UI_Record.GetComponent<RectTransform>().anchoredPosition = 
						new Vector2(UI_Record.GetComponent<RectTransform>().anchoredPosition.x - 4,UI_Record.GetComponent<RectTransform>().anchoredPosition.y);
				}
			}
			else
			{
				if (UI_Record.GetComponent<RectTransform>().anchoredPosition.x < 120)
				{
					UI_Record.GetComponent<RectTransform>().anchoredPosition = 
						new Vector2(UI_Record.GetComponent<RectTransform>().anchoredPosition.x + 4,UI_Record.GetComponent<RectTransform>().anchoredPosition.y);
				}
			}
	
		}

		// Counts in scaled time, so it stops while the pause menu has set timeScale to 0.
		TimeHidePanelRecord-=Time.deltaTime;
		if (TimeHidePanelRecord<0)
		{
			ShowRecordPanel = false;
		}

		MoveCamera ();

		//Ввод для тренировочной миссии
		if (Training)
		{
			// In training, the tutorial checks replace UpdateMeters, and BlockControl still keeps
			// InputControl from running below.
			InputControlTraining ();
			UpdateTraining ();
		}
		else
		{
			UpdateMeters();
		}
		//Ввод игры
		if (!BlockControl)
		{
			InputControl();
		}
		SkillTimes ();
	}

//Общий расчет метров

	public void UpdateMeters()
	{
		// Shows the distance from the lead clone to the far end, (HeightLevel - HeightLevel/2) * 2
		// - z, rounded down to a multiple of 10. Nothing is updated once the end menu is showing.
		if (Menu_EndRound.activeSelf) { return;}

		if (Start_Game)
		{
			if (Active_Player!=null)
			{
				int Metra = (int)(((-HeightLevel/2  + HeightLevel) * 2-Active_Player.transform.position.z));
				 Metra = Metra / 10;
				Metra *= 10;
				UI_Text_Meters.GetComponent<UnityEngine.UI.Text>().text = Metra.ToString()+"m";
			}
		}
		else
		{
			// Before a run, the distance is measured from the start row. With HeightLevel 100, it
			// is 100 - (-96) = 196, shown as 190m.
			UI_Text_Meters.GetComponent<UnityEngine.UI.Text>().text = ((int)(((-HeightLevel/2  + HeightLevel) * 2-(-HeightLevel/2  + 2) * 2))).ToString ()+"m";
			int Metra = (int)(((-HeightLevel/2  + HeightLevel) * 2-(-HeightLevel/2  + 2) * 2));
			Metra = Metra / 10;
			Metra *= 10;
			UI_Text_Meters.GetComponent<UnityEngine.UI.Text>().text = Metra.ToString()+"m";
		}
	}

	#region UpdateCount Clone
	public void UpdateCountClone(int Change)
	{
		CountClones += Change;
		UI_CountClone.GetComponent<UnityEngine.UI.Text>().text = CountClones.ToString();
	}
	#endregion

	#region UpdateCount PS
	/// <summary>
	/// The change also moves the saved StaticInfo.CountPSPlayer, so a PS spent in a run stays
	/// spent. A nonzero change shows a floating indicator 90 units to the right of the counter.
	/// </summary>
	public void UpdateCountPS(int Change)
	{
		if (Change!=0)
		{
			SystemIndik.GetComponent<BuffUpDown>().AddBuff(Change,UI_CountPS.transform.parent.gameObject.GetComponent<RectTransform>().anchorMin,
			                                               UI_CountPS.transform.parent.gameObject.GetComponent<RectTransform>().anchorMax,
			                                               UI_CountPS.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition3D+new Vector3(90,2 ,0),
			                                               new Color(0.3f,0.6f,1f),new Color(0.2f,1f,0.5f),1);
		}
		StaticInfo.CountPSPlayer += Change;

		UI_CountPS.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.CountPSPlayer.ToString();
	}
	#endregion

	#region UpdateCount Money
	/// <summary>
	/// CountMoney belongs to the current level. The label shows it over MaxCountMoney, for example
	/// 3/10.
	/// </summary>
	public void UpdateCountMoney(int Change)
	{
		if (Change!=0)
		{

			       SystemIndik.GetComponent<BuffUpDown>().AddBuff(Change,UI_CountMoney.transform.parent.gameObject.GetComponent<RectTransform>().anchorMin,
			                                                      UI_CountMoney.transform.parent.gameObject.GetComponent<RectTransform>().anchorMax,
			                                                      UI_CountMoney.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition3D+new Vector3(90,2 ,0),
			                                                      new Color(1f,1f,0.2f),new Color(1f,0.7f,0.2f),0);
		}

		CountMoney += Change;
		UI_CountMoney.GetComponent<UnityEngine.UI.Text>().text = CountMoney.ToString()+"/"+MaxCountMoney.ToString();
	}
	#endregion

	#region ToWin
	/// <summary>
	/// Stars are 1, plus 1 when more than half the money is collected, plus 1 when more than 90% is
	/// collected. For example, 6 of 10 gives 2 stars, 10 of 10 gives 3 and 5 of 10 gives 1. With
	/// MaxCountMoney 0 and no money collected, the ratio is NaN, both tests fail and the result is
	/// 1 star.
	/// </summary>
	public void ToWin()
	{
		int CountStars = 1+((1.0f * CountMoney / MaxCountMoney) > 0.5f?1:0)+((1.0f * CountMoney / MaxCountMoney) > 0.9f?1:0);
		// A visible end menu means the round has already ended, so the rest runs only once per
		// round.
		if (Menu_EndRound.activeSelf) { return;}
		Menu_EndRound.GetComponent<RectTransform>().localScale = new Vector3 (0.01f,0.01f,0.01f);
		Menu_EndRound.GetComponent<Create_Menu>().Scalar = 0;
		Menu_EndRound.GetComponent<Create_Menu>().Scalar2 = 0;
		Menu_EndRound.GetComponent<Create_Menu>().CountMoney = CountMoney;
		Menu_EndRound.GetComponent<Create_Menu>().MaxCountMoney = MaxCountMoney;
		Menu_EndRound.GetComponent<Create_Menu>().CountStars = CountStars;
		Menu_EndRound.GetComponent<Create_Menu>().BeginStars ();

		// Create_Menu has already received this run's stars. Only the value saved below is raised
		// to the stored best.
		if (CountStars<OldCountStars)
		{
			CountStars = OldCountStars;
		}

		Menu_EndRound.SetActive (true);
		UI_TitleMenu.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Menu_Win"];
		if (!Training)
		{
			Menu_EndRound.transform.FindChild("But_Repead").gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (0,-46.3f,-2);
		}
		Menu_EndRound.transform.FindChild("But_Next").gameObject.SetActive(true);

		// Series reward table, one entry per series level. The payout is twice the entry at
		// Save_Seria_Complete, so entry 0 pays 50.
		int[] Mas_CountMoney_Seria = new int[]{25,50,75,100, 125,150,175,200, 225,250,275,300,  325,350,400,425, 450,475,500,550};
		switch(StaticInfo.Type_Campany)
		{
		case 0:
			StaticInfo.SaveLevelLab(CountMoney,MaxCountMoney,CountStars);
			break;
		case 1:
			StaticInfo.SaveLevel(CountMoney,MaxCountMoney,CountStars);
			break;
		case 2:
			StaticInfo.CountMoneyPlayer += Mas_CountMoney_Seria[StaticInfo.Save_Seria_Complete]*2;
			break;
		}
		if ((StaticInfo.Type_Campany == 0)||(StaticInfo.Type_Campany == 1))
		{
			Menu_EndRound.transform.FindChild("Text_Money").gameObject.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Gam_MenuMoney"]+CountMoney.ToString()+"/ "+MaxCountMoney.ToString();
		}
		else
		{
			Menu_EndRound.transform.FindChild("Text_Money").gameObject.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Isp_WinMoney"]+(Mas_CountMoney_Seria[StaticInfo.Save_Seria_Complete]*2).ToString();
			StaticInfo.Save_Seria_WinMoney += Mas_CountMoney_Seria[StaticInfo.Save_Seria_Complete]*2;
		}
		// Collected money is added in every mode, on top of any series payout.
		StaticInfo.CountMoneyPlayer += CountMoney;
		switch(StaticInfo.Type_Campany)
		{
		case 0:
			if (StaticInfo.Current_Level>StaticInfo.Save_LastLevel_Lab)
			{
				StaticInfo.Save_LastLevel_Lab = StaticInfo.Current_Level;
			}
			StaticInfo.CompleteSaveLevelsLab();
			// Once the last lab level is reached, the Next button stays hidden and the achievement
			// is reported.
			if (StaticInfo.Save_LastLevel_Lab>=StaticInfo.CountLevel_Lab)
			{

				Menu_EndRound.transform.FindChild("But_Next").gameObject.SetActive(false);

				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LAB", 100.0f, (bool success) => {});

			}
			break;
		case 1:
			if (StaticInfo.Current_Level>StaticInfo.Save_LastLevel)
			{
				StaticInfo.Save_LastLevel = StaticInfo.Current_Level;
			}
			StaticInfo.CompleteSaveLevels();

			if (StaticInfo.Save_LastLevel>=StaticInfo.CountLevel)
			{
				Menu_EndRound.transform.FindChild("But_Next").gameObject.SetActive(false);

				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_CAMPAIGN", 100.0f, (bool success) => {});

			}
			break;
		case 2:

			// Series levels 0 to 18 advance the progress counter. The 20th (19) resets
			// Current_Level to 0 and reports the series achievement.
			if (StaticInfo.Current_Level<19)
			{
				StaticInfo.Save_Seria_Complete++;
			}
			else
			{
				StaticInfo.Current_Level = 0;
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SERIES", 100.0f, (bool success) => {});
			}
			Menu_EndRound.transform.FindChild("But_Next").gameObject.SetActive(false);
			break;
		}
		
		// Reports the total from StaticInfo.GetCountStars(0), then saves once all the counters
		// above have been updated.
		Social.ReportScore (StaticInfo.GetCountStars(0), GPGSIds.leaderboard_top_star_collectors, (bool success) => {});
		StaticInfo.SaveInfo ();
	}
	#endregion

	#region Test ToLose
	/// <summary>
	/// Shows the end menu as a loss, unless it is already showing. Next is hidden and Repeat is
	/// moved to the right. In a series, a loss resets Save_Seria_Complete to 0 and saves.
	/// </summary>
	public void TestToLose()
	{
		if (Menu_EndRound.activeSelf) { return;}
		
		Menu_EndRound.GetComponent<RectTransform>().localScale = new Vector3 (0.01f,0.01f,0.01f);
		Menu_EndRound.GetComponent<Create_Menu>().Scalar = 0;
		Menu_EndRound.GetComponent<Create_Menu>().Scalar = 0;
		Menu_EndRound.GetComponent<Create_Menu>().CountStars = 0;
		// The loss path calls EndStars with 0 stars, where ToWin calls BeginStars.
		Menu_EndRound.GetComponent<Create_Menu>().EndStars ();
		
		Menu_EndRound.SetActive (true);
		UI_TitleMenu.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Menu_Lose"];
		Menu_EndRound.transform.FindChild("But_Repead").gameObject.SetActive(true);
		Menu_EndRound.transform.FindChild("But_Repead").gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (67.8f,-46.3f,-2);

		Menu_EndRound.transform.FindChild("But_Next").gameObject.SetActive(false);
		Menu_EndRound.transform.FindChild("Text_Money").gameObject.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Gam_MenuNoMoney"];

		if (StaticInfo.Type_Campany==2)
		{
			StaticInfo.Save_Seria_Complete = 0;
			StaticInfo.SaveInfo();
		}
	}
	#endregion


	#region Touch Down And Up
	public void DownTouch()
	{
		TouchHeld = true;
	}
	
	public void UpTouch()
	{
		TouchHeld = false;
	}
	#endregion

}
