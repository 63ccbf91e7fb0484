/*
 * Builds each scene in code when the scene manager asks for it by name. Build picks one builder,
 * which creates that screen's manager component and fills its public fields with the objects,
 * labels, buttons and placeholder sprites, materials and sounds the game scripts use. Button
 * clicks are bound straight to manager methods, several through lambdas that fix an index or a
 * step. Prefabs pass through Asset, which keeps what SceneManager.MakeAsset returns. Attach resets
 * a child's local pose, so any pose a builder sets must come after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code: the objects, names, children and components the scripts look up, with the
/// buttons wired to the methods they call. Art is blank placeholders.
/// </summary>
public static class Scenes {
	public static void Build(string name) {
		switch (name) {
			case "Title": Title(); break;
			case "Select_Campany": Campany(); break;
			case "Select_Scene": Select(); break;
			case "Game_Scene": Game(false); break;
			case "Game_Training": Game(true); break;
			case "Nagrad_Scene": Nagrad(); break;
			// An unknown name prints "no scene" and returns, so the "scene:" line below appears
			// only for a scene that was built.
			default: Console.WriteLine("no scene: " + name); return;
		}
		Console.WriteLine("scene: " + name);
	}

	/// <summary>
	/// The only builder that creates StaticInfo, the fonts and the sound list, all on the object
	/// named MGForever; the other scenes add none of them.
	/// </summary>
	static void Title() {
		var mg = new GameObject("MGForever");
		var info = mg.AddComponent<StaticInfo>();
		var title = mg.AddComponent<Manager_Title>();
		AudioSource music = mg.AddComponent<AudioSource>();
		for (int i = 0; i < 4; i++) info.Mas_ExistFonts.Add(new Font { name = "Font" + (i + 1) });
		// The cast gives null when Resources has no text file named Font.
		info.asset = Resources.Load("Font", typeof(TextAsset)) as TextAsset;
		title.S = info;
		// The order fixes each clip's index: Click is 0, Music_Game 6 and Music_Menu 7, the one
		// the music source takes below.
		foreach (string clip in new[] { "Click", "Clone", "Boom", "Coin", "Skill", "Star", "Music_Game", "Music_Menu" })
			title.mas_Sounds.Add(new AudioClip { name = clip });
		// The menu music plays from the start, as its clip is set to play on load.
		music.clip = title.mas_Sounds[7];
		music.Play();
		title.Inst_Sound = Asset(Obj("Inst_Sound"));
		title.Inst_Sound.AddComponent<AudioSource>();
		title.Inst_Sound.AddComponent<SoundScript>();
		var canvas = UI("Canvas", null);
		title.Text_Start = Label("Text_Start", canvas, "");
		title.Obj_Title = Model("Title_Logo");
		Model("Deco_Clone").AddComponent<Wallspin>().Sdwig = 0.5f;
	}

	static void Campany() {
		var canvas = UI("Canvas", null);
		// Three cards by slot: Card_Lab in slot 0, Card_Normal in the centre slot 1 and Card_Isp
		// in slot 2.
		var m = new GameObject("Manager_Campany").AddComponent<Manager_Campany>();
		m.UI_CampanyLevel = Label("Text_Campany", canvas, "");
		(m.UI_Money, m.UI_PS) = Balances(canvas);
		m.UI_LineXP = LineXP(canvas);
		m.UI_Record = Record(canvas);
		m.UI_TexTriangle = Triangles();
		foreach (string s in new[] { "Lab_Locked", "Isp_Locked", "Lab_Open", "Isp_Open" }) m.Mas_Zamok_No.Add(new Sprite { name = s });
		string[] cards = { "Card_Lab", "Card_Normal", "Card_Isp" };
		for (int i = 0; i < 3; i++) {
			// n is copied on each pass because the lambdas below would otherwise all share the
			// loop variable, which ends at 3.
			int n = i;
			GameObject card = Card(cards[i], canvas, i);
			Label("TitleLevel", card, "");
			// Card_Isp's button calls GoIsp and the other two call ToCompany with their index;
			// only the centre card's button starts interactable.
			Button(card, "Button", n == 2 ? (Action)m.GoIsp : () => m.ToCompany(n), "").GetComponent<Button>().interactable = n == 1;
			// The first two cards get six labels, and Card_Isp gets three others.
			foreach (string t in n < 2 ? new[] { "Current_Level", "Count_Levels", "Count_Stars", "Current_Level_text", "Count_Level_text", "Count_Stars_text" } : new[] { "Diff", "Stavka", "CountMoney" })
				Label(t, card, "");
			// The two side cards get an Access button; n / 2 turns slot 0 into 0 and slot 2 into 1
			// for BuyCampany.
			if (n != 1) Button(card, "Access", () => m.BuyCampany(n / 2), "");
			m.Mas_Campany.Add(card);
		}
		Button(canvas, "but_Skills", m.ToNagrad, "");
		Button(canvas, "but_Record", m.ShowRecord, "");
	}

	static void Select() {
		var canvas = UI("Canvas", null);
		var m = new GameObject("Manager_Select").AddComponent<Manager_Select>();
		m.UI_SelectLevel = Label("Text_Select", canvas, "");
		(m.UI_Money, m.UI_PS) = Balances(canvas);
		m.UI_LineXP = LineXP(canvas);
		m.UI_Record = Record(canvas);
		m.UI_TexTriangle = Triangles();
		m.Zamok = new Sprite { name = "Level_Locked" };
		m.NoZamok = new Sprite { name = "Level_Open" };
		m.Lab_Zamok = new Sprite { name = "Lab_Locked" };
		m.Lab_NoZamok = new Sprite { name = "Lab_Open" };
		m.Lab_Button = new Sprite { name = "Lab_Button" };
		// Four level cards take slots 0 to 3, so the fourth starts off screen, turned 90 degrees;
		// only the second card's button starts interactable.
		for (int i = 0; i < 4; i++) {
			GameObject card = Card("Card_Level" + (i + 1), canvas, i);
			Label("TitleLevel", card, "").AddComponent<Outline>();
			Label("Complete", card, "");
			Label("CountMoney", card, "");
			Button(card, "Button", m.NextScene, "\u25B6").GetComponent<Button>().interactable = i == 1;
			foreach (string s in new[] { "Back_Stars", "Star1", "Star2", "Star3" }) UI(s, card).AddComponent<Image>();
			m.Mas_Level.Add(card);
		}
		Button(canvas, "but_Back", m.ToCompany, "");
		Button(canvas, "but_Skills", m.ToNagrad, "");
		Button(canvas, "but_Record", m.ShowRecord, "");
		// The arrows step by one and the doubled arrows by ten, in either direction, through
		// SetMultyMov.
		Button(canvas, "but_Left", () => m.SetMultyMov(-1), "<");
		Button(canvas, "but_Right", () => m.SetMultyMov(1), ">");
		Button(canvas, "but_Left10", () => m.SetMultyMov(-10), "<<");
		Button(canvas, "but_Right10", () => m.SetMultyMov(10), ">>");
	}

	static void Game(bool training) {
		var m = new GameObject("Manager_Game").AddComponent<Manager_Game>();
		m.Training = training;
		m.cam = new GameObject("Main Camera").AddComponent<Camera>();
		// Each Pre_ object is a prefab with a renderer and a material of its own name; parts added
		// afterwards, like this MeshFilter, go on what Asset returned.
		m.Pre_AllBlock = Asset(Model("Pre_AllBlock"));
		m.Pre_AllBlock.AddComponent<MeshFilter>();
		m.Pre_WallLevel = Asset(Model("Pre_WallLevel"));
		m.Pre_BoomCell = Asset(Model("Pre_BoomCell"));
		m.Pre_Ground = Asset(Model("Pre_Ground"));
		m.Pre_PlaneStart = Asset(Model("Pre_PlaneStart"));
		Obj("Text", m.Pre_PlaneStart).AddComponent<TextMesh>();
		m.Pre_PlanePlayer = Asset(Model("Pre_PlanePlayer"));
		m.Pre_BoomMoney = Asset(Model("Pre_BoomMoney"));
		m.Pre_Moneta = Asset(Model("Pre_Moneta"));
		m.Pre_Moneta.AddComponent<RotateMoneta>().Pre_MoneyBoom = m.Pre_BoomMoney;
		m.ParticleSys = Obj("Particle_Speed");
		m.ParticleSys.AddComponent<ParticleSystem>();
		m.ParticleSys.AddComponent<ParticleSystemRenderer>().material = new Material("Speed");
		m.matPlayerPlay = new Material("Player_Play");
		m.PrePlayer = Asset(Model("Pre_Player"));
		Person person = m.PrePlayer.AddComponent<Person>();
		Obj("Sheif", m.PrePlayer).SetActive(false);
		Obj("GameObject", m.PrePlayer).AddComponent<ParticleSystem>();
		person.Pre_DestroyPlayer = Asset(Model("Pre_DestroyPlayer"));
		Fly_DeadPlayer fly = person.Pre_DestroyPlayer.AddComponent<Fly_DeadPlayer>();
		fly.matList.Add(new Material("Dead_1"));
		fly.matList.Add(new Material("Dead_2"));
		person.Pre_Boom = Asset(Obj("Pre_Boom"));
		Obj("Dead", person.Pre_Boom).AddComponent<TextMesh>();
		// Each wall adds its prefab and its material at the same index, so Mas_ObjCell and
		// AllMaterialWall line up from 0 to 2.
		foreach (string wall in new[] { "Wall_Blue", "Wall_Green", "Wall_Red" }) {
			GameObject w = Asset(Model(wall));
			w.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Cube" };
			m.Mas_ObjCell.Add(w);
			m.AllMaterialWall.Add(new Material(wall));
		}
		// The literal indexes 3 and 4 below hold only because exactly three walls were added
		// first: 3 is Pila with MoveCell, and 4 is Box_Money with BoxMoney.
		m.Mas_ObjCell.Add(Asset(Model("Pila")));
		m.Mas_ObjCell[3].AddComponent<MoveCell>();
		m.Mas_ObjCell.Add(Asset(Model("Box_Money")));
		m.Mas_ObjCell[4].AddComponent<BoxMoney>();

		var canvas = UI("Canvas", null);
		m.UI_Text_Meters = Label("Text_Meters", canvas, "");
		m.UI_CountClone = Label("Count_Clone", UI("Panel_Clone", canvas), "");
		m.UI_CountMoney = Label("Count_Money", UI("Panel_Money", canvas), "");
		m.UI_CountPS = Label("Count_PS", UI("Panel_PS", canvas), "");
		m.UI_TitleLevel = Label("Title_Level", canvas, "");
		m.UI_TitleLevel.AddComponent<TitleLevelControl>();
		m.SystemIndik = UI("System_Indik", canvas);
		// A null parent leaves this label at the root rather than under the canvas; BuffUpDown
		// instantiates it and parents each copy itself.
		m.SystemIndik.AddComponent<BuffUpDown>().Indik = Asset(Label("Indik", null, ""));
		m.SystemBuff = UI("System_Buff", canvas);
		GameObject bar = Asset(Label("Buff", null, ""));
		UI("Line", bar).AddComponent<RawImage>();
		m.SystemBuff.AddComponent<ScriptBuff>().Buff = bar;
		m.UI_Record = Record(canvas);
		m.UI_TexTriangle = Triangles();
		// The button gets no Text child because its label is null; the Label call around it adds
		// Text_SelfDestroy under the button instead.
		Label("Text_SelfDestroy", Button(canvas, "but_SelfDestroy", m.ShowMenu, null), "");

		m.Menu_Object = m.UI_MenuWindow = UI("Menu_Pause", canvas);
		Label("Text", m.Menu_Object, "");
		Button(m.Menu_Object, "Button", m.OnOffSoundMenu, "");
		Button(m.Menu_Object, "Button2", m.OnOffMusicMenu, "");
		Button(m.Menu_Object, "Button3", m.RepeatMenu, "");
		Button(m.Menu_Object, "Button4", m.ExitMenu, "");
		Button(m.Menu_Object, "but_Close", m.HideMenu, "X");
		m.Menu_Object.SetActive(false);

		m.Menu_EndRound = UI("Menu_EndRound", canvas);
		m.Menu_EndRound.AddComponent<Create_Menu>();
		m.UI_TitleMenu = Label("Title_Menu", m.Menu_EndRound, "");
		Label("Text_Money", m.Menu_EndRound, "");
		foreach (string s in new[] { "Star1", "Star2", "Star3" }) UI(s, m.Menu_EndRound).AddComponent<Image>();
		Button(m.Menu_EndRound, "But_Repead", m.ReGenLevel, null);
		Button(m.Menu_EndRound, "But_Next", m.But_Next, null);
		Button(m.Menu_EndRound, "But_Exit", m.But_Exit, null);
		m.Menu_EndRound.SetActive(false);

		// Only the training scene gets the help text, the tap button and the four markers
		// Help_Marker1 to Help_Marker4.
		if (training) {
			m.UI_TextHelp = Label("Text_Help", canvas, "");
			m.UI_TextHelp2 = Button(canvas, "but_Tap", m.NextHelp, "");
			for (int i = 0; i < 4; i++) m.MasHelpObject.Add(Model("Help_Marker" + (i + 1)));
		}
	}

	static void Nagrad() {
		var canvas = UI("Canvas", null);
		var shop = new GameObject("Manager_Shop").AddComponent<Manager_Shop>();
		shop.UI_Title = Label("Title_Shop", canvas, "");
		(shop.UI_CountMoney, shop.UI_CountPS) = Balances(canvas);
		Label("Title_develop", canvas, "");
		Button(canvas, "but_Back", shop.but_Back, "");
		Button(canvas, "but_Obmen", shop.but_Obmen, "");
		string[] buy = { "but_Money", "but_PS1", "but_PS2", "but_PS3", "but_PS4" };
		for (int i = 0; i < 5; i++) {
			int n = i;
			// n is a per-pass copy, so button i calls BuyMoney(i): 0 for but_Money and 1 to 4 for
			// but_PS1 to but_PS4, each added to UI_MasButton in that order.
			shop.UI_MasButton.Add(Button(canvas, buy[i], () => shop.BuyMoney(n), ""));
		}
		shop.Partic = Obj("Partic");
		shop.Partic.AddComponent<ParticleSystem>();
		shop.UI_ButVideo = Button(canvas, "but_Video", shop.but_ShowVideo, "+100");
		shop.UI_LabVideo = Label("Text_Video", canvas, "");

		var record = new GameObject("Manager_Record").AddComponent<Manager_Record>();
		// Text_Record is the whole records panel, not a label; its title, its two texts and its
		// back button are children of it.
		record.Text_Record = UI("Panel_Records", canvas);
		foreach (string s in new[] { "Title_Record", "Text", "Text2" }) Label(s, record.Text_Record, "");
		Button(record.Text_Record, "but_BackRecord", record.butBack, "<");
	}

	// The coin and PS counters of the menu screens.
	static (GameObject, GameObject) Balances(GameObject canvas) {
		// Returns the Money label first and the PS label second, each under its own panel; the
		// callers unpack the pair in that order.
		return (Label("Money", UI("Panel_Money", canvas), ""), Label("PS", UI("Panel_PS", canvas), ""));
	}

	// The star bar of the campaign and level screens.
	static GameObject LineXP(GameObject canvas) {
		GameObject line = UI("LineXP", canvas);
		Label("Stars", line, "");
		Label("Rank", line, "");
		UI("LineXPReal", line).AddComponent<RawImage>();
		UI("PointXP", line).AddComponent<Image>();
		return line;
	}

	// The rank panel, hidden to the right until a leaderboard answers.
	static GameObject Record(GameObject canvas) {
		GameObject panel = UI("Panel_Rank", canvas);
		panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(120, 0);
		Label("Info_Change", panel, "");
		UI("Triangle", panel).AddComponent<RawImage>();
		Label("Info_Record", panel, "");
		return panel;
	}

	// The up and down marks of the rank panel.
	static List<Texture> Triangles() { return new List<Texture> { new Texture { name = "Up" }, new Texture { name = "Down" } }; }

	// A carousel card in the pose the screen's scripts move it from: left, centre, right, then off screen.
	static GameObject Card(string name, GameObject canvas, int slot) {
		GameObject card = UI(name, canvas);
		card.AddComponent<Image>();
		var rt = card.GetComponent<RectTransform>();
		// slot picks one entry from each array and must be 0 to 3; slot 2, for example, gives x
		// 278, y -27 and a 30-degree turn.
		float[] x = { -278, 0, 278, 700 }, y = { -27, -48, -27, -27 }, turn = { 330, 0, 30, 90 };
		// These are set after UI has attached the card, whose reset would otherwise wipe them.
		rt.anchoredPosition3D = new Vector3(x[slot], y[slot], 0);
		rt.localRotation = Quaternion.Euler(0, turn[slot], 0);
		rt.localScale = slot == 1 ? new Vector3(0.8f, 0.8f, 1) : new Vector3(0.4f, 0.4f, 1);
		return card;
	}

	static GameObject Obj(string name, GameObject parent = null) {
		var go = new GameObject(name);
		if (parent != null) Attach(go, parent);
		return go;
	}

	static GameObject Model(string name) {
		GameObject go = Obj(name);
		go.AddComponent<MeshRenderer>().material = new Material(name);
		return go;
	}

	static GameObject UI(string name, GameObject parent) {
		GameObject go = Obj(name);
		go.AddComponent<RectTransform>();
		if (parent != null) Attach(go, parent);
		return go;
	}

	static GameObject Label(string name, GameObject parent, string text) {
		GameObject go = UI(name, parent);
		go.AddComponent<Text>().text = text;
		return go;
	}

	// A button calling its method when clicked, with a "Text" child unless label is null.
	static GameObject Button(GameObject parent, string name, Action click, string label) {
		GameObject go = UI(name, parent);
		go.AddComponent<Image>();
		// The Action is the only listener of this new Button, so the host's click command runs
		// exactly this method.
		go.AddComponent<Button>().onClick.AddListener(click);
		if (label != null) Label("Text", go, label);
		return go;
	}

	static void Attach(GameObject go, GameObject parent) {
		// Sets the parent, then resets local position, rotation and scale, so a child sits exactly
		// on its parent at unit size whatever pose it had before.
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// The namespace is spelled out in full because this file does not import
	/// UnityEngine.SceneManagement.
	/// </summary>
	static GameObject Asset(GameObject go) { return UnityEngine.SceneManagement.SceneManager.MakeAsset(go); }
}
