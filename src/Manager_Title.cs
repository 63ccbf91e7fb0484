/*
 * Persists across scenes (DontDestroyOnLoad) as the shared service object for sounds, music, ads,
 * Play Games sign-in and OpenIAB billing, and also drives the title screen. Start loads saved
 * settings, sets up the title text, then requests both ads and initializes billing. Billing is an
 * event chain: init leads to billingSupported, which queries inventory so that OnInventorySucceded
 * can fill StaticInfo.ListPrice. A successful purchase is consumed, and only the consume callback
 * credits currency and saves. A rewarded video only sets StaticInfo.Nagrada, which the shop screen
 * turns into money. Update fades music in and blinks the start prompt, and a touch loads
 * Select_Campany.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.UI;
using OnePF;
using System;

public class Manager_Title : MonoBehaviour {

	/// <summary>
	/// Starts at 1, so PlayMusic(1) does nothing until another index has been played.
	/// </summary>
	private int OldIndexMusic =1;

	public StaticInfo S; //screen manager will access static info from here
	
	public GameObject Text_Start;
	
	public GameObject Obj_Title;
    
    /// <summary>
    /// Rises 4 per second from -11 to -3, taking two seconds, and is fed to the title material's
    /// _LineRemove each frame.
    /// </summary>
    public float StartFire = -11.0f;
	public float TimeMorg;
	public float TimeStart;
	
	public bool EndScreen;
	
	//Видео обычное
	public RewardBasedVideoAd rewardBasedVideo;
	public InterstitialAd interstitial;

	public List<AudioClip> mas_Sounds;
	public GameObject Inst_Sound;

    // Use this for initialization
    void Start () {
		// Other scenes reach this component through GameObject.Find("MGForever").
		DontDestroyOnLoad (gameObject);

        StaticInfo.GetSaveInfo ();

		// With music off the volume starts at 0, and Update keeps it there.
		if (StaticInfo.MusicEnable == 0)
			gameObject.GetComponent<AudioSource> ().volume = 0;
			
		//Set Screen Orientation. For update.
		Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
		
		S.Generation_Font ();
		
		Text_Start.GetComponent<UnityEngine.UI.Text>().text = StaticInfo.RusEngText["Touch_Start"];
		// Hidden until Update's blink cycle begins, once StartFire reaches -3.
		Text_Start.SetActive(false);


        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);

        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // Authenticate and register a ProcessAuthentication callback
        // This call needs to be made before we can proceed to other calls in the Social API
        Social.localUser.Authenticate((bool success) => {
        });

        //Загрузка видео
        RequestInterstitial();
		RequestRewardBasedVideo();
		InitOpenIAB ();
	}

    

    //Воспроизвести звук
    public void PlaySound (int Index, float Pitch = 0.0f) {
		// With sound disabled, no sound object is instantiated.
		if (StaticInfo.SoundEnable == 0)
			return;

		// Every call instantiates a new sound object from Inst_Sound; nothing here destroys it.
		GameObject Temp_GO = GameObject.Instantiate(Inst_Sound);
		Temp_GO.GetComponent<AudioSource>().clip = mas_Sounds[Index];

		// A Pitch of 0 means none was given. Sound 0 then keeps the prefab pitch, while other
		// sounds get 1.000 to 1.099, since Range(0,100) on ints returns 0–99. Any nonzero Pitch
		// overrides this.
		if ((Index != 0)&&(Pitch == 0.0f))
			Temp_GO.GetComponent<AudioSource>().pitch = 1.0f + UnityEngine.Random.Range(0,100) * 0.001f;

		if (Pitch != 0.0f)
			Temp_GO.GetComponent<AudioSource>().pitch = Pitch;

		Temp_GO.GetComponent<AudioSource>().Play ();
		
		
	}
	
	public void PlayMusic (int Index)
	{
		if (OldIndexMusic == Index)
			return;

		gameObject.GetComponent<AudioSource>().Stop ();
		// Music clips follow the sound clips in mas_Sounds, so Index 2 plays element 8. Starting
		// at volume 0 lets Update fade it in.
		gameObject.GetComponent<AudioSource>().clip = mas_Sounds[6+Index];
		gameObject.GetComponent<AudioSource>().volume = 0;
		gameObject.GetComponent<AudioSource>().Play ();
		OldIndexMusic = Index;
	}
	
	
	public void RequestInterstitial() {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		// Each call replaces the interstitial with a freshly loading one.
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	public void RequestRewardBasedVideo(){
		string adUnitIdVid = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
		// RewardBasedVideoAd.Instance is a shared singleton, so this reuses one ad object across
		// reloads.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		AdRequest request = new AdRequest.Builder().Build();
		
		rewardBasedVideo.LoadAd(request, adUnitIdVid);
		// This runs on every reload, so the handler is taken off the shared
		// RewardBasedVideoAd.Instance before it is added again.
		rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}


	public void HandleRewardBasedVideoRewarded(object sender, Reward args){
		// Only raises the flag; Manager_Shop.Update grants the 100 money and saves.
		StaticInfo.Nagrada = true;	
	}

	public void InitOpenIAB()
	{
		// Handlers are added on every call, and only Start calls this.
		OpenIABEventManager.billingSupportedEvent += OnBillingSucceded;
		OpenIABEventManager.queryInventorySucceededEvent += OnInventorySucceded;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
		
		//Mapping SKU
		OpenIAB.mapSku("money_1",OpenIAB_Android.STORE_GOOGLE,"money_1");
		OpenIAB.mapSku("ps_1",OpenIAB_Android.STORE_GOOGLE,"ps_1");
		OpenIAB.mapSku("ps_2",OpenIAB_Android.STORE_GOOGLE,"ps_2");
		OpenIAB.mapSku("ps_3",OpenIAB_Android.STORE_GOOGLE,"ps_3");
		OpenIAB.mapSku("ps_4",OpenIAB_Android.STORE_GOOGLE,"ps_4");

		Options options = new Options(){ checkInventory = true, storeKeys = new Dictionary<string, string>(){{OpenIAB_Android.STORE_GOOGLE, "YOUR_GOOGLE_PLAY_PUBLIC_KEY"}}, verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN}; //checkInventory и verifyMode - здесь нужно для Amazon

		OpenIAB.init(options);
	}

	#region Events handlers
	public void OnBillingSucceded()
	{

		// Queries all five SKUs so their prices are available to the shop.
		OpenIAB.queryInventory(new string[]{"money_1","ps_1","ps_2","ps_3","ps_4"});
	}

	public void OnPurchaseFailed(int arg1, string arg2)
	{
	
	}

	public void OnPurchaseSucceded(Purchase obj)
	{
		// Consuming lets the same SKU be bought again; the currency is credited only when
		// consumption succeeds.
		OpenIAB.consumeProduct(obj);

	}

	public void OnConsumePurchaseFailed(string obj)
	{

		
	}

	public void OnConsumePurchaseSucceeded(Purchase obj)
	{

		// money_1 adds 1000 money, and ps_1 to ps_4 add 100, 250, 500 or 1000 PS. An unknown SKU
		// changes nothing, but the data is still saved.
		switch (obj.Sku) {
		case "money_1":
				StaticInfo.CountMoneyPlayer+=1000;
			break;
			
		case "ps_1":
				StaticInfo.CountPSPlayer+=100;
			break;
			
		case "ps_2":
			StaticInfo.CountPSPlayer+=250;
			break;
			
		case "ps_3":
			StaticInfo.CountPSPlayer+=500;
			break;

		case "ps_4":
			StaticInfo.CountPSPlayer+=1000;
			break;
			
			
		default:
				
			break;
				
		} 

		StaticInfo.SaveInfo ();
		
	


	}

	public void OnInventorySucceded(Inventory obj)
	{

		// Clearing first keeps exactly five entries in SKU order when inventory arrives again,
		// matching the shop's indices 0–4.
		StaticInfo.ListPrice.Clear ();
		StaticInfo.ListPrice.Add (obj.GetSkuDetails ("money_1").Price);
		StaticInfo.ListPrice.Add (obj.GetSkuDetails ("ps_1").Price);
		StaticInfo.ListPrice.Add (obj.GetSkuDetails ("ps_2").Price);
		StaticInfo.ListPrice.Add (obj.GetSkuDetails ("ps_3").Price);
		StaticInfo.ListPrice.Add (obj.GetSkuDetails ("ps_4").Price);
		

	}

		#endregion


	//Показывает видеорекламу
	public void ShowRewardedReklama() {

		if (rewardBasedVideo.IsLoaded()) {
			// The next video is requested right after Show, and the shop's label shows until it
			// loads.
			rewardBasedVideo.Show();
			
			//Подгружаем новое видео
			RequestRewardBasedVideo();
		}
		
	}
	
	public void ShowPagesReklama() {

		// The counter rises by one per call while it is 10 or less, so from 0 the twelfth call
		// tries to show the ad. If the ad isn't loaded, the counter stays above 10 and every later
		// call retries.
		if (StaticInfo.ToReklama > 10) { //Через 10 перебросок - показываем рекламу (фулл скрин)
			if (interstitial.IsLoaded()) {
				interstitial.Show();
				RequestInterstitial ();
				StaticInfo.ToReklama = 0; //Начинаем новый обсчет
			}
		} else
			StaticInfo.ToReklama++; //Если не 10 - прибавляем показатель
		
		
	}

    // Update is called once per frame
    void Update () {
        if (StaticInfo.MusicEnable > 0) {
            // Adds 0.02 per frame, so a fade from 0 takes about 50 frames.
            if (gameObject.GetComponent<AudioSource>().volume < 1.0f) gameObject.GetComponent<AudioSource>().volume += 0.02f;
            else
                gameObject.GetComponent<AudioSource>().volume = 1.0f;

        } else {
            gameObject.GetComponent<AudioSource>().volume = 0.0f;
        }
		// The music fade above still runs after EndScreen is set; only the title logic stops.
		if(EndScreen) return;
		
		if (StartFire < -3.0f) {
			StartFire += Time.deltaTime * 4;
		} else { 
			TimeMorg += Time.deltaTime * 4;	
			
			// TimeMorg rises 4 per second, so the prompt is visible for 0.5 s and hidden for 0.5
			// s.
			if ((int)(TimeMorg) % 4 < 2) {
				Text_Start.SetActive(true);
			}
			else  
				Text_Start.SetActive(false);
			
		}
		
		Material temp_Mat = Obj_Title.GetComponent<MeshRenderer>().material;
		temp_Mat.SetFloat("_LineRemove", StartFire);	
		TimeStart += Time.deltaTime;

		// Input counts only after 2 seconds; EndScreen stops the scene from being loaded again on
		// later frames.
		if ((TimeStart > 2.0f) && Input.GetMouseButton(0)) {
			EndScreen = true;
			Application.LoadLevel("Select_Campany");
		}
	}

}
