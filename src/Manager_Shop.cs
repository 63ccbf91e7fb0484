/*
 * Runs the shop screen. It shows the player's money and PS counts from StaticInfo, exchanges 30
 * money for one PS, starts OpenIAB purchases for five SKUs and requests rewarded videos through
 * the persistent Manager_Title found by the name "MGForever". Purchases and video rewards are
 * credited elsewhere, so Update polls shared state instead. Once a second it redraws both counters
 * and shows either the video button or the loading label. It writes the buy-button prices once
 * they appear in StaticInfo.ListPrice. It also grants 100 money whenever StaticInfo.Nagrada has
 * been set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Manager_Shop : MonoBehaviour {

	/// <summary>
	/// These SKU strings double as RusEngText keys for the button captions and must match the SKUs
	/// mapped in Manager_Title; their order also matches the ListPrice and UI_MasButton indices
	/// 0–4.
	/// </summary>
	const string SKU_MONEY ="money_1";
	const string SKU_PS1 ="ps_1";
	const string SKU_PS2 ="ps_2";
	const string SKU_PS3 ="ps_3";
	const string SKU_PS4 ="ps_4";



	public GameObject UI_Title;
	public GameObject UI_CountMoney; 
	public GameObject UI_CountPS; 
	public List<GameObject> UI_MasButton;
	public GameObject Partic;
	/// <summary>
	/// Seconds of particle burst left; Update lowers it each frame and stops emission once it drops
	/// below zero.
	/// </summary>
	public float ParticTime;
	public GameObject UI_ButVideo;
	public GameObject UI_LabVideo;
	/// <summary>
	/// Accumulates deltaTime and is reset after passing one second, so the counters and the video
	/// button refresh at most once per second.
	/// </summary>
	public float TimerRefresh;
	/// <summary>
	/// Set after the price captions have been written, so they are written only once.
	/// </summary>
	public bool FlagRefreshSell;

	// Use this for initialization
	void Start () {

		// Restores normal time scale; with a scale of 0, deltaTime would be 0 and every timer in
		// Update would stay frozen.
		Time.timeScale  = 1.0f;

		StaticInfo.LoadAllInfo();
		StaticInfo.GetSaveInfo ();

		UI_CountMoney.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.CountMoneyPlayer.ToString();
		UI_CountPS.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.CountPSPlayer.ToString();


		UI_Title.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Shop"];
		GameObject.Find("Title_develop").GetComponent<UnityEngine.UI.Text> ().text = 
			StaticInfo.RusEngText ["Title_Deveop"];

		GameObject.Find("but_Back").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Back"];
		GameObject.Find("but_Obmen").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Obmen"];


	
		UI_LabVideo.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Loading"];

		// The video button stays hidden until the once-per-second check in Update finds a loaded
		// rewarded video.
		UI_ButVideo.SetActive (false);
		UI_LabVideo.SetActive (true);

	}
	
	public void but_Obmen()
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title> ().PlaySound (0);



		// Below 30 money only the sound plays. For example, 75 money and 2 PS become 45 money and
		// 3 PS, saved at once.
		if (StaticInfo.CountMoneyPlayer >=30) {
			// Emits at 500 per second for 0.2 seconds; Update counts ParticTime down and then sets
			// emission to 0.
			Partic.GetComponent<ParticleSystem>().emissionRate = 500.0f;
			ParticTime = 0.2f;

			StaticInfo.CountMoneyPlayer -= 30;
			StaticInfo.CountPSPlayer++;
			StaticInfo.SaveInfo ();

			UI_CountMoney.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.CountMoneyPlayer.ToString();
			UI_CountPS.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.CountPSPlayer.ToString();

		}

	}

	
	// Update is called once per frame
	void Update () {


		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			but_Back();
		}


		TimerRefresh += Time.deltaTime;
		if (TimerRefresh > 1.0f) { //Раз в секунду надо обновлять

			//Меняем
			UI_CountMoney.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.CountMoneyPlayer.ToString();
			UI_CountPS.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.CountPSPlayer.ToString();


			TimerRefresh = 0.0f;

			// Loaded swaps the loading label for the button; otherwise the label returns, for
			// example after the video has been shown and a new one is loading.
			if ( GameObject.Find ("MGForever").GetComponent<Manager_Title> ().rewardBasedVideo.IsLoaded() ) { //Видео загрузилось
				UI_LabVideo.SetActive (false);
				UI_ButVideo.SetActive (true);

			
			} else {
				UI_LabVideo.SetActive (true);
				UI_ButVideo.SetActive (false);

			
			}
				




		}



		// ListPrice is filled by Manager_Title.OnInventorySucceded in SKU order. Each caption is
		// the localized name plus the store's price string.
		if ((!FlagRefreshSell)&&(StaticInfo.ListPrice.Count>0)) 
		{
			UI_MasButton[0].transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text =     StaticInfo.RusEngText[SKU_MONEY] + StaticInfo.ListPrice[0];
			UI_MasButton[1].transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text =     StaticInfo.RusEngText[SKU_PS1] + StaticInfo.ListPrice[1];
			UI_MasButton[2].transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text =     StaticInfo.RusEngText[SKU_PS2] + StaticInfo.ListPrice[2];
			UI_MasButton[3].transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text =     StaticInfo.RusEngText[SKU_PS3] + StaticInfo.ListPrice[3];
			UI_MasButton[4].transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text =     StaticInfo.RusEngText[SKU_PS4] + StaticInfo.ListPrice[4];
			FlagRefreshSell = true; //Больше обновлять нельзя!
			

		}



		//Работа с партиклом
		if (ParticTime < 0.0f) {
			Partic.GetComponent<ParticleSystem>().emissionRate = 0.0f;
		} else {
			ParticTime -= Time.deltaTime;
		}

		//Проверка на то, что была взята плата за выполнение действия
		if (StaticInfo.Nagrada) 
		{
			// The flag is cleared before crediting, so each reward callback grants money exactly
			// once.
			StaticInfo.Nagrada = false;
			
			StaticInfo.CountMoneyPlayer += 100;
			StaticInfo.SaveInfo ();
			
			//Меняем
			UI_CountMoney.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.CountMoneyPlayer.ToString();
			
			
			
		}



	}


	//Покупка за деньги
	public void BuyMoney(int Index)
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title> ().PlaySound (0);




		// Index follows the button order 0–4, and other values do nothing. The currency arrives
		// later, after the purchase is consumed in Manager_Title.OnConsumePurchaseSucceeded.
		switch(Index) {
		case 0:

			OnePF.OpenIAB.purchaseProduct(SKU_MONEY,String.Empty);

			break;

		case 1:
			
			OnePF.OpenIAB.purchaseProduct(SKU_PS1,String.Empty);
			
			break;

		case 2:
			
			OnePF.OpenIAB.purchaseProduct(SKU_PS2,String.Empty);
			
			break;

		case 3:
			
			OnePF.OpenIAB.purchaseProduct(SKU_PS3,String.Empty);
			
			break;

		case 4:
			
			OnePF.OpenIAB.purchaseProduct(SKU_PS4,String.Empty);
			
			break;

		default:

			break;
		}

	}


	//Показывает видео
	public void but_ShowVideo () 
	{
		GameObject.Find ("MGForever").GetComponent<Manager_Title> ().PlaySound (0);

		// Nothing is shown unless a video is already loaded.
		GameObject.Find ("MGForever").GetComponent<Manager_Title> ().ShowRewardedReklama ();

	}

	public void InputControl () {


		
		}


	//Проверяем нажатие на кнопки
	public void but_Back(){
	
		GameObject.Find ("MGForever").GetComponent<Manager_Title> ().PlaySound (0);



		// Old_Screen picks the return scene: 0 goes to Select_Campany, and 1 to 3 go to
		// Select_Scene. Any other value leaves the player on the shop.
		switch (StaticInfo.Old_Screen) {
		case 0:
			Application.LoadLevel("Select_Campany");
			break;
			
		case 1:
			Application.LoadLevel("Select_Scene");
			break;
		case 2:
			Application.LoadLevel("Select_Scene");
			break;
		case 3:
			Application.LoadLevel("Select_Scene");
			break;
		default:
			
			break;
		}
	}
}
