/*
 * Keeps the game's global state in static fields: currency, sound flags, save counters, results
 * for 30 main and 300 lab levels, rank thresholds and localized text. GetSaveInfo and LoadAllInfo
 * or LoadAllInfo_Lab read PlayerPrefs into these fields; SaveLevel or SaveLevelLab then change one
 * level in memory, and CompleteSaveLevels or its lab twin writes it back, so each list must be
 * loaded first. Start on the scene instance loads text and fills level and rank names, and
 * Generation_Font rebuilds four fonts' glyph tables from one XML asset.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.UI; 
using UnityEngine.SceneManagement;

/// <summary>
/// Static members live for the whole run across scenes; the font list and XML asset are per
/// instance and come from the component placed in a scene.
/// </summary>
public class StaticInfo : MonoBehaviour {
	/// <summary>
	/// Покупка 100 денег на первой подписке
	/// </summary>
	public const string SKU_MONEY = "money_1";
	/// <summary>
	/// 30 PS при первой подписке
	/// </summary>
	public const string SKU_PS1 = "ps_1";
	/// <summary>
	/// 100 PS
	/// </summary>
	public const string SKU_PS2 = "ps_2";
	/// <summary>
	/// 500 PS 
	/// </summary>
	public const string SKU_PS3 = "ps_3";
	/// <summary>
	/// 100 PS Lab
	/// </summary>
	public const string SKU_PS4 = "ps_4";
	/// <summary>
	/// Для рекламы
	/// </summary>
	public static int ToReklama=0;
	/// <summary>
	/// Nagrada
	/// </summary>
	public static bool Nagrada=false;
	/// <summary>
	/// Размер компании
	/// </summary>
	public static int Type_Campany=1;
	public static int Old_Screen = 0;
	/// <summary>
	/// These starting values last only until GetSaveInfo, which replaces each with its stored value
	/// or its own default; for Save_LastLevel and Save_LastLevel_Lab that default is 0, not 1.
	/// </summary>
	public static int Save_LastLevel = 1;
	public static int Save_LastLevel_Money = 0;
	public static int Save_LastLevel_Lab = 1;
	public static int Save_LastLevel_LabMoney = 0;
	public static int Save_Seria_Complete = 0;
	public static int Save_Seria_WinMoney = 0;
	public static int Save_Access_Lab = 0;
	public static int Save_Access_Isp = 0;
	public static int Old_Record=-1;
	public static bool Svet=false;
	/// <summary>
	/// Информация о уровнях
	/// </summary>
	public class LevelInfo{
		/// <summary>
		/// Максимум Зарплаты
		/// </summary>
		public int MaxMoney;
		/// <summary>
		/// Наибольшая собранная Зарплата
		/// </summary>
		public int Money;
		/// <summary>
		/// Количество прохождений на уровне
		/// </summary>
		public int Prohod;
		/// <summary>
		/// Количество звезд
		/// </summary>
		public int CountStars;
	};
	/// <summary>
	/// Список информации о уровнях
	/// </summary>
	public static List<LevelInfo> Mas_LevelsInfo=new List<LevelInfo> ();
	/// <summary>
	/// Список информации о уровнях в лаборатории
	/// </summary>
	public static List<LevelInfo> Mas_LevelsLabInfo=new List<LevelInfo> ();
	/// <summary>
	/// Хардкорный режим
	/// </summary>
	public static float HardCore=0;
	/// <summary>
	/// Текущий уровень
	/// </summary>
	public static int Current_Level=1;
	/// <summary>
	/// Count money of player
	/// </summary>
	public static int CountMoneyPlayer=0;
	/// <summary>
	/// Count pss of player
	/// </summary>
	public static int CountPSPlayer=0;
	/// <summary>
	/// Save Reklama
	/// </summary>
	public static bool Save_NoRek=false;
	/// <summary>
	/// The max heath.
	/// </summary>
	public static float Max_Heath=100.0f;
	/// <summary>
	/// Количество уровней
	/// </summary>
	public static int CountLevel=30;
	/// <summary>
	/// Количество уровней в лаборатории
	/// </summary>
	public static int CountLevel_Lab=300;
	/// <summary>
	/// Названия уровней
	/// </summary>
	public static string[] Mas_NameLevel=new string[CountLevel];
	/// <summary>
	/// Названия рангов
	/// </summary>
	public static string[] Mas_NameRank=new string[10];
	/// <summary>
	/// Количество уровней до каждого ранга
	/// </summary>
	public static int[] CountToRank=new int[]{7,12,20,30,60,80,100,250,400};
	/// <summary>
	/// Тексты на разных языках
	/// </summary>
	public static Dictionary<string,string> RusEngText=new Dictionary<string, string>();
	/// <summary>
	/// Цены
	/// </summary>
	public static List<string> ListPrice=new List<string>();
	/// <summary>
	/// Persisted under SoundOn and MusicOn; GetSaveInfo defaults both to 1.
	/// </summary>
	public static int SoundEnable=1;
	public static int MusicEnable=1;
	/// <summary>
	/// Needs RusEngText to hold NLevel1 to NLevel30 and Rank1 to Rank10; a missing key throws
	/// KeyNotFoundException and leaves later names unset.
	/// </summary>
	void Start () {
		LoadLanguageText ();
		// Mas_NameLevel took its length from CountLevel at type initialization, so this loop stays
		// in range only while CountLevel is still 30.
		for (int i = 0; i < CountLevel; i++) {
			Mas_NameLevel [i] = StaticInfo.RusEngText ["NLevel" + (i + 1).ToString ()];
		}
		for (int i = 0; i < 10; i++) {
			Mas_NameRank [i] = StaticInfo.RusEngText ["Rank" + (i + 1).ToString ()];
		}
	}
	/// <summary>
	/// Absent keys take the second argument, so a fresh install starts with 0 money and 20 PS. Keys
	/// must match SaveInfo's character for character, since any difference is a separate
	/// PlayerPrefs entry.
	/// </summary>
	public static void GetSaveInfo(){
		SoundEnable = PlayerPrefs.GetInt ("SoundOn", 1);
		MusicEnable=PlayerPrefs.GetInt ("MusicOn", 1);
		Save_LastLevel_Lab=PlayerPrefs.GetInt ("Save_Lasе_Lab", 0);
		Save_LastLevel_LabMoney=PlayerPrefs.GetInt ("Save_Lasе_LabMoney", 0);
		Save_Seria_Complete=PlayerPrefs.GetInt ("Save_Lasе_Isp", 0);
		Save_Seria_WinMoney=PlayerPrefs.GetInt ("Save_Lasе_IspMoney", 0);
		CountMoneyPlayer=PlayerPrefs.GetInt ("Count_MoneyPlayer", 0);
		CountPSPlayer=PlayerPrefs.GetInt("Count_PSPlayer",20);
		Save_LastLevel = PlayerPrefs.GetInt ("Save_Last", 0);
		Save_LastLevel_Money=PlayerPrefs.GetInt ("Save_LastMoney", 0);
		Save_Access_Lab=PlayerPrefs.GetInt("Save_AccessLab",0);
		Save_Access_Isp=PlayerPrefs.GetInt("Save_AccessIsp",0);
	}
	/// <summary>
	/// PlayerPrefs holds these writes in memory until PlayerPrefs.Save or a normal quit; no Save
	/// call is made here.
	/// </summary>
	public static void SaveInfo(){
		PlayerPrefs.SetInt ("SoundOn", SoundEnable);
		PlayerPrefs.SetInt ("MusicOn", MusicEnable);
		PlayerPrefs.SetInt ("Save_Lasе_Lab", Save_LastLevel_Lab);
		PlayerPrefs.SetInt ("Save_Lasе_Isp", Save_Seria_Complete);
		PlayerPrefs.SetInt ("Save_Lasе_LabMoney", Save_LastLevel_LabMoney);
		PlayerPrefs.SetInt ("Save_Lasе_IspMoney", Save_Seria_WinMoney);
		PlayerPrefs.SetInt ("Save_Last", Save_LastLevel);
		PlayerPrefs.SetInt ("Save_LastMoney", Save_LastLevel_Money);
		PlayerPrefs.SetInt ("Count_MoneyPlayer", CountMoneyPlayer);
		PlayerPrefs.SetInt ("Count_PSPlayer", CountPSPlayer);
		PlayerPrefs.SetInt("Save_AccessLab",Save_Access_Lab);
		PlayerPrefs.SetInt("Save_AccessIsp",Save_Access_Isp);
	}
	/// <summary>
	/// Сохранение уровня
	/// </summary>
	/// <param name="CountMoney">Count money.</param>
	/// <param name="MaxMoney">Max money.</param>
	/// <param name="CountStars">Count stars.</param>
	public static void SaveLevel(int CountMoney,int MaxMoney,int CountStars){
		// Works on index Current_Level-1 (level 3 is index 2), so LoadAllInfo must have filled the
		// list, else ArgumentOutOfRangeException. Values are replaced, not kept at their best, and
		// CompleteSaveLevels must follow to persist them.
		Mas_LevelsInfo[Current_Level-1].MaxMoney=MaxMoney;
		Mas_LevelsInfo[Current_Level-1].Money=CountMoney;
		Mas_LevelsInfo[Current_Level-1].CountStars=CountStars;
		// Each call adds one pass, even for a repeated result.
		Mas_LevelsInfo[Current_Level-1].Prohod++;
	}
	/// <summary>
	/// Сохранение уровня в лаборатории
	/// </summary>
	/// <param name="CountMoney">Count of money.</param>
	/// <param name="MaxMoney">Max money.</param>
	/// <param name="CountStars">Count stars.</param>
	public static void SaveLevelLab(int CountMoney,int MaxMoney,int CountStars){
		// Same as SaveLevel on the lab list, sharing Current_Level, so lab levels run 1 to 300
		// after LoadAllInfo_Lab.
		Mas_LevelsLabInfo[Current_Level-1].MaxMoney=MaxMoney;
		Mas_LevelsLabInfo[Current_Level-1].Money=CountMoney;
		Mas_LevelsLabInfo[Current_Level-1].CountStars=CountStars;
		Mas_LevelsLabInfo[Current_Level-1].Prohod++;
	}
	public static void CompleteSaveLevels(){
		// Keys carry the level number, e.g. MSobr3, MMax3, Proh3 and Stars3 for level 3, the keys
		// LoadAllInfo reads back.
		PlayerPrefs.SetInt("MSobr"+Current_Level.ToString(),Mas_LevelsInfo[Current_Level-1].Money);
		PlayerPrefs.SetInt("MMax"+Current_Level.ToString(),Mas_LevelsInfo[Current_Level-1].MaxMoney);
		PlayerPrefs.SetInt("Proh"+Current_Level.ToString(),Mas_LevelsInfo[Current_Level-1].Prohod);
		PlayerPrefs.SetInt("Stars"+Current_Level.ToString(),Mas_LevelsInfo[Current_Level-1].CountStars);
	}
	public static void CompleteSaveLevelsLab(){
		// Same with a Lab_ prefix, e.g. Lab_Stars12 for lab level 12, matching LoadAllInfo_Lab.
		PlayerPrefs.SetInt("Lab_MSobr"+Current_Level.ToString(),Mas_LevelsLabInfo[Current_Level-1].Money);
		PlayerPrefs.SetInt("Lab_MMax"+Current_Level.ToString(),Mas_LevelsLabInfo[Current_Level-1].MaxMoney);
		PlayerPrefs.SetInt("Lab_Proh"+Current_Level.ToString(),Mas_LevelsLabInfo[Current_Level-1].Prohod);
		PlayerPrefs.SetInt("Lab_Stars"+Current_Level.ToString(),Mas_LevelsLabInfo[Current_Level-1].CountStars);
	}
	/// <summary>
	/// Начисление звезд
	/// </summary>
	/// <param name="Type">Type.</param>
	public static int GetCountStars(int Type=0){
		// Type 0 sums both lists, 2 only main levels, 1 only lab; any other value returns 0. With
		// main stars 3 and 2 and one lab star, Type 0 gives 6, 2 gives 5 and 1 gives 1.
		int Ret=0;
		if (Type == 2 || Type == 0) {
			for (int i = 0; i < Mas_LevelsInfo.Count; i++) {
				Ret += Mas_LevelsInfo [i].CountStars;
			}
		}
		if (Type == 1 || Type == 0) {
			for (int i = 0; i < Mas_LevelsLabInfo.Count; i++) {
				Ret += Mas_LevelsLabInfo [i].CountStars;
			}
		}
		return Ret;
	}
	/// <summary>
	/// Ранг по количеству звезд
	/// </summary>
	/// <returns>The index rank.</returns>
	/// <param name="CountStars">Count stars.</param>
	public static Vector2 GetIndexRank(int CountStars){
		// Treats CountToRank as per-rank step sizes, subtracting each while the stars left exceed
		// it; x is the rank index, y the stars into that rank. For 25 stars: 25>7 leaves 18 at
		// index 1, 18>12 leaves 6 at index 2, 6 is not above 20, giving (2, 6). Exactly 7 stays at
		// (0, 7).
		int IndexM = 0;
		int Temp = CountStars;
		// IndexM stops at 9, past CountToRank's last index and within Mas_NameRank's ten names;
		// the steps total 959, so 1000 stars gives (9, 41).
		while (IndexM < 9 && Temp > CountToRank [IndexM]) {
			Temp -= CountToRank [IndexM];
			IndexM++;
		}
		return new Vector2 (IndexM, Temp);
	}
	public static void LoadAllInfo(){
		// Clearing first discards any SaveLevel change not yet written by CompleteSaveLevels.
		Mas_LevelsInfo.Clear ();
		// Keys use level numbers 1 to 30 while entries sit at index i-1; a field with no stored
		// key stays 0.
		for(int i=1;i<CountLevel+1;i++){
			Mas_LevelsInfo.Add (new LevelInfo ());
			if (PlayerPrefs.HasKey ("MMax" + i.ToString ())) {
				Mas_LevelsInfo[Mas_LevelsInfo.Count-1].MaxMoney = PlayerPrefs.GetInt ("MMax" + i.ToString ());
			}
			if (PlayerPrefs.HasKey ("MSobr" + i.ToString ())) {
				Mas_LevelsInfo[Mas_LevelsInfo.Count-1].Money = PlayerPrefs.GetInt ("MSobr" + i.ToString ());
			}
			if (PlayerPrefs.HasKey ("Proh" + i.ToString ())) {
				Mas_LevelsInfo[Mas_LevelsInfo.Count-1].Prohod = PlayerPrefs.GetInt ("Proh" + i.ToString ());
			}
			if (PlayerPrefs.HasKey ("Stars" + i.ToString ())) {
				Mas_LevelsInfo[Mas_LevelsInfo.Count-1].CountStars = PlayerPrefs.GetInt ("Stars" + i.ToString ());
			}
		}
	}
	/// <summary>
	/// Загрузка всей информации из памяти
	/// </summary>
	public static void LoadAllInfo_Lab(){
		// Lab version of LoadAllInfo over 300 levels with Lab_ keys; the default 0 passed to
		// GetInt never applies, as HasKey is checked first.
		Mas_LevelsLabInfo.Clear ();
		for(int i=1;i<CountLevel_Lab+1;i++){
			Mas_LevelsLabInfo.Add (new LevelInfo ());
			if (PlayerPrefs.HasKey ("Lab_MMax" + i.ToString ())) {
				Mas_LevelsLabInfo[Mas_LevelsLabInfo.Count-1].MaxMoney = PlayerPrefs.GetInt ("Lab_MMax" + i.ToString (),0);
			}
			if (PlayerPrefs.HasKey ("Lab_MSobr" + i.ToString ())) {
				Mas_LevelsLabInfo[Mas_LevelsLabInfo.Count-1].Money = PlayerPrefs.GetInt ("Lab_MSobr" + i.ToString (),0);
			}
			if (PlayerPrefs.HasKey ("Lab_Proh" + i.ToString ())) {
				Mas_LevelsLabInfo[Mas_LevelsLabInfo.Count-1].Prohod = PlayerPrefs.GetInt ("Lab_Proh" + i.ToString (),0);
			}
			if (PlayerPrefs.HasKey ("Lab_Stars" + i.ToString ())) {
				Mas_LevelsLabInfo[Mas_LevelsLabInfo.Count-1].CountStars = PlayerPrefs.GetInt ("Lab_Stars" + i.ToString (),0);
			}
		}
	}
	/// <summary>
	/// Generation_Font reads entries 0 to 3, so at least four fonts are needed.
	/// </summary>
	public List<Font> Mas_ExistFonts;
	/// <summary>
	/// Шрифты
	/// </summary>
	public static Font Font1;
	/// <summary>
	/// Font1 to Font4 stay null until Generation_Font runs.
	/// </summary>
	public static Font Font2;
	public static Font Font3;
	public static Font Font4;
	public static List<Material> Mas_MaterialFonts;
	public TextAsset asset=null;
	/// <summary>
	/// Генерация шрифта
	/// </summary>
	public void Generation_Font(){
		// Parses the same asset once per font: each char element becomes one CharacterInfo with
		// UVs in a 1024-pixel square texture. Font1 scales vertical metrics and advance by 0.2;
		// the other three keep pixel values.
		Font1 = Mas_ExistFonts [0];
		Font1.name = "NewFont1";
		XmlTextReader reader = new XmlTextReader (new System.IO.StringReader (asset.text));
		int Count = 0;
		// Fixed at 141 slots: a 142nd char element throws IndexOutOfRangeException, and unfilled
		// slots stay default CharacterInfo values.
		CharacterInfo[] Mas=new CharacterInfo[141];
		while (reader.Read ()) {
			// A closing char tag would also match, with null attributes converting to 0, so each
			// char element must be self-closing to count once.
			if (reader.Name == "char") {
				Mas [Count] = new CharacterInfo ();
				Mas [Count].index = System.Convert.ToInt32 (reader.GetAttribute ("id"));
				// UV y is flipped to Unity's bottom-up space and height is negative, so the rect
				// hangs down from the glyph top: x 512, y 256, width 32 and height 64 give (0.5,
				// 0.75, 0.03125, -0.0625).
				Mas [Count].uv = new Rect (System.Convert.ToInt32 (reader.GetAttribute ("x")) / 1024.0f, 1 - System.Convert.ToInt32 (reader.GetAttribute ("y")) / 1024.0f, System.Convert.ToInt32 (reader.GetAttribute ("width")) / 1024.0f, -System.Convert.ToInt32 (reader.GetAttribute ("height")) / 1024.0f);
				// The bottom is 73 minus (yoffset + height), then scaled: yoffset 10 and height 40
				// give 23, and times 0.2 that is 4.6.
				Mas [Count].vert = new Rect (0.0f, (73 - (System.Convert.ToInt32 (reader.GetAttribute ("yoffset")) + System.Convert.ToInt32 (reader.GetAttribute ("height")))) * 0.2f, System.Convert.ToInt32 (reader.GetAttribute ("width")) * 0.2f,
					System.Convert.ToInt32 (reader.GetAttribute ("height")) * 0.2f);
				// 5 is added before scaling: xadvance 30 gives (30+5)*0.2 = 7.
				Mas [Count].width = (System.Convert.ToInt32 (reader.GetAttribute ("xadvance"))+5.0f)*0.2f;
				Count++;
			}
		}
		Font1.characterInfo = Mas;

		Font2 = Mas_ExistFonts [1];
		Font2.name = "Font2";
		Count = 0;
		CharacterInfo[] Mas1=new CharacterInfo[141];
		XmlTextReader reader1 = new XmlTextReader (new System.IO.StringReader (asset.text));
		while (reader1.Read ()) {
			if (reader1.Name == "char") {
				Mas1 [Count] = new CharacterInfo ();
				Mas1 [Count].index = System.Convert.ToInt32 (reader1.GetAttribute ("id"));
				Mas1 [Count].uv = new Rect (System.Convert.ToInt32 (reader1.GetAttribute ("x")) / 1024.0f, 1 - System.Convert.ToInt32 (reader1.GetAttribute ("y")) / 1024.0f, System.Convert.ToInt32 (reader1.GetAttribute ("width")) / 1024.0f, -System.Convert.ToInt32 (reader1.GetAttribute ("height")) / 1024.0f);
				// No 0.2 factor here: yoffset 10 and height 40 put the bottom at 23, and xadvance
				// 30 gives 35.
				Mas1[Count].vert = new Rect (0.0f, 73-(System.Convert.ToInt32 (reader1.GetAttribute ("yoffset"))+System.Convert.ToInt32 (reader1.GetAttribute ("height"))),System.Convert.ToInt32 (reader1.GetAttribute ("width")),
					System.Convert.ToInt32 (reader1.GetAttribute ("height")));
				Mas1 [Count].width = System.Convert.ToInt32 (reader1.GetAttribute ("xadvance"))+5.0f;
				Count++;
			}
		}
		Font2.characterInfo = Mas1;

		Font3 = Mas_ExistFonts [2];
		Font3.name = "Font3";
		Count = 0;
		CharacterInfo[] Mas2=new CharacterInfo[141];
		XmlTextReader reader2 = new XmlTextReader (new System.IO.StringReader (asset.text));
		while (reader2.Read ()) {
			if (reader2.Name == "char") {
				Mas2 [Count] = new CharacterInfo ();
				Mas2 [Count].index = System.Convert.ToInt32 (reader2.GetAttribute ("id"));
				Mas2 [Count].uv = new Rect (System.Convert.ToInt32 (reader2.GetAttribute ("x")) / 1024.0f, 1 - System.Convert.ToInt32 (reader2.GetAttribute ("y")) / 1024.0f, System.Convert.ToInt32 (reader2.GetAttribute ("width")) / 1024.0f, -System.Convert.ToInt32 (reader2.GetAttribute ("height")) / 1024.0f);
				Mas2[Count].vert = new Rect (0.0f, 73-(System.Convert.ToInt32 (reader2.GetAttribute ("yoffset"))+System.Convert.ToInt32 (reader2.GetAttribute ("height"))),System.Convert.ToInt32 (reader2.GetAttribute ("width")),
					System.Convert.ToInt32 (reader2.GetAttribute ("height")));
				Mas2 [Count].width = System.Convert.ToInt32 (reader2.GetAttribute ("xadvance"))+5.0f;
				Count++;
			}
		}
		Font3.characterInfo = Mas2;

		Font4 = Mas_ExistFonts [3];
		Font4.name = "Font4";
		Count = 0;
		CharacterInfo[] Mas3=new CharacterInfo[141];
		XmlTextReader reader3 = new XmlTextReader (new System.IO.StringReader (asset.text));
		while (reader3.Read ()) {
			if (reader3.Name == "char") {
				Mas3 [Count] = new CharacterInfo ();
				Mas3 [Count].index = System.Convert.ToInt32 (reader3.GetAttribute ("id"));
				Mas3 [Count].uv = new Rect (System.Convert.ToInt32 (reader3.GetAttribute ("x")) / 1024.0f, 1 - System.Convert.ToInt32 (reader3.GetAttribute ("y")) / 1024.0f, System.Convert.ToInt32 (reader3.GetAttribute ("width")) / 1024.0f, -System.Convert.ToInt32 (reader3.GetAttribute ("height")) / 1024.0f);
				Mas3[Count].vert = new Rect (0.0f, 73-(System.Convert.ToInt32 (reader3.GetAttribute ("yoffset"))+System.Convert.ToInt32 (reader3.GetAttribute ("height"))),System.Convert.ToInt32 (reader3.GetAttribute ("width")),
					System.Convert.ToInt32 (reader3.GetAttribute ("height")));
				Mas3 [Count].width = System.Convert.ToInt32 (reader3.GetAttribute ("xadvance"))+5.0f;
				Count++;
			}
		}
		Font4.characterInfo = Mas3;
	}
	/// <summary>
	/// Загрузка текстов на языках
	/// </summary>
	public static void LoadLanguageText(){
		// With no asset the document stays empty, so nothing is added and Start's lookups then
		// throw. A repeated id, or a second call, keeps the last text. A "string" node without an
		// id attribute throws NullReferenceException.
		TextAsset asset = LocalizationManager.Instance.LoadResource ("Messages");
		XmlDocument document = new XmlDocument ();
		if (asset) {
			document.LoadXml (asset.text);
		}
		// Mes elements are found at any depth and all merge into RusEngText; only their direct
		// children named string are read.
		XmlNodeList list = document.GetElementsByTagName ("Mes");
		foreach (XmlNode item in list) {
			XmlNodeList child = item.ChildNodes;
			foreach (XmlNode item2 in child) {
				if (item2.Name == "string") {
					RusEngText [item2.Attributes ["id"].Value] = item2.InnerText;
				}
			}
		}
	}
}
