/*
 * Drives the campaign selection screen: a three-page carousel of Lab, Normal and Isp pages that
 * the player swipes or taps through. It also handles buying the two locked pages, entering a
 * chosen campaign, a rank progress bar, and a Google Play achievement and leaderboard report.
 * Start loads saved data through StaticInfo, fills the labels from StaticInfo.RusEngText, locks or
 * unlocks the side pages and then calls SendInfoGoogle, whose leaderboard callback feeds
 * LoadUsersAndDisplay and the sliding record panel. Each Update reads input and slides the record
 * panel. While StartMove is set, it also advances Scalar from 0 to 1 to tween the pages, which
 * TouchLevel starts and NoControl guards. Scene changes pass their choice on through StaticInfo
 * fields set just before Application.LoadLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class Manager_Campany : MonoBehaviour
{


    public List<GameObject> Mas_Dop;
    /// <summary>
    /// Set by TouchLevel and cleared by Update once Scalar passes 1; while true the carousel tween
    /// runs each frame.
    /// </summary>
    bool StartMove = false;
    /// <summary>
    /// True after a step to a higher CurrentIndex, which selects the second tween branch in Update.
    /// </summary>
    bool Dir = false;  //Если False - страницы идут вправо
    /// <summary>
    /// Tween progress, 0 at the start of a move and clamped to exactly 1 at its end.
    /// </summary>
    float Scalar = 0.0f;
    /// <summary>
    /// Starts on the middle page; InputControl keeps swipe requests within 1 to 3, and TouchLevel
    /// changes it by one per accepted call before the tween runs.
    /// </summary>
    int CurrentIndex = 2; //1 - Lab, 2 - Normal, 3 - Isp
    //Манагер, отвечающий за Компании
    public GameObject UI_CampanyLevel;
    public List<GameObject> Mas_Campany;
    /// <summary>
    /// Set together with StartMove and cleared at the tween's end, so a swipe or tap during a tween
    /// is dropped rather than queued.
    /// </summary>
    bool NoControl = false; //Отключает управление свайпами
    /// <summary>
    /// Pointer position at the last press; InputControl compares the release position against it.
    /// </summary>
    Vector3 OldMouse;  //Для определения свайпов
    public GameObject UI_Money, UI_PS, UI_LineXP, UI_Record;
    /// <summary>
    /// Page background sprites: 0 and 1 are the locked looks of the Lab and Isp pages set in Start,
    /// 2 and 3 the unlocked looks set by BuyCampany.
    /// </summary>
    public List<Sprite> Mas_Zamok_No = new List<Sprite>();
    /// <summary>
    /// Arrow textures for the record panel: 0 when the rank number stayed the same or fell, 1 when
    /// it rose.
    /// </summary>
    public List<Texture> UI_TexTriangle;
    /// <summary>
    /// The record panel slides in while this is true; Update clears it once TimeHidePanelRecord
    /// drops below zero.
    /// </summary>
    bool ShowRecordPanel = false;
    /// <summary>
    /// Seconds left before the record panel hides; LoadUsersAndDisplay sets it to 10, and its
    /// starting 0 keeps the panel hidden until then.
    /// </summary>
    float TimeHidePanelRecord = 0;

    /// <summary>
    /// Plays the click sound through the Manager_Title on the MGForever object, then opens the
    /// platform leaderboard screen.
    /// </summary>
    public void ShowRecord()
    {
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0);
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Reports every achievement whose threshold the saved progress has reached, each at 100
    /// percent with an empty callback, so earned achievements are reported again on every visit. If
    /// the Play Games user is signed in, it then loads the global all-time star leaderboard and
    /// hands it to LoadUsersAndDisplay.
    /// </summary>
    void SendInfoGoogle()
    {
        // x is the rank index from the star total, the same value Start uses for the progress bar.
        Vector2 ResInd = StaticInfo.GetIndexRank(StaticInfo.GetCountStars(0));

        // Rank checks are cumulative: a rank index of 3 passes the checks x > 0, 1 and 2 and fails
        // the rest, so three achievements are reported.
        if (ResInd.x > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_01", 100.0, (bool success) => {
            });
        }


        if (ResInd.x > 1)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_02", 100.0, (bool success) => {
            });
        }

        if (ResInd.x > 2)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_03", 100.0, (bool success) => {
            });
        }

        if (ResInd.x > 3)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_04", 100.0, (bool success) => {
            });
        }

        if (ResInd.x > 4)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_05", 100.0, (bool success) => {
            });
        }


        if (ResInd.x > 5)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_06", 100.0, (bool success) => {
            });
        }

        if (ResInd.x > 6)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_07", 100.0, (bool success) => {
            });
        }

        if (ResInd.x > 7)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_08", 100.0, (bool success) => {
            });
        }

        if (ResInd.x > 8)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_09", 100.0, (bool success) => {
            });
        }



        //Достижение по деньгам
        if (StaticInfo.CountMoneyPlayer >= 100)
        {
            // Money checks compare the current balance, which purchases and stakes lower, so a
            // balance that has dropped below a threshold does not report that achievement on this
            // visit.
            Social.ReportProgress("ACHIEVEMENT_ID_10", 100.0, (bool success) => {
            });
        }

        if (StaticInfo.CountMoneyPlayer >= 500)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_11", 100.0, (bool success) => {
            });
        }

        if (StaticInfo.CountMoneyPlayer >= 1500)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_12", 100.0, (bool success) => {
            });
        }

        if (StaticInfo.CountMoneyPlayer >= 3000)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_13", 100.0, (bool success) => {
            });
        }

        if (StaticInfo.CountMoneyPlayer >= 5000)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_14", 100.0, (bool success) => {
            });
        }

        if (StaticInfo.CountMoneyPlayer >= 10000)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_15", 100.0, (bool success) => {
            });
        }

        //Достижению на ПТС 
        if (StaticInfo.CountPSPlayer >= 30)
        {
            // Same cumulative pattern for the PS count, at 30, 100, 500 and 1000.
            Social.ReportProgress("ACHIEVEMENT_ID_16", 100.0, (bool success) => {
            });
        }

        if (StaticInfo.CountPSPlayer >= 100)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_17", 100.0, (bool success) => {
            });
        }

        if (StaticInfo.CountPSPlayer >= 500)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_18", 100.0, (bool success) => {
            });
        }

        if (StaticInfo.CountPSPlayer >= 1000)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_19", 100.0, (bool success) => {
            });
        }

        // Set regardless of sign-in, so ShowRecord opens on this leaderboard.
        PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI(GPGSIds.leaderboard_top_star_collectors);


        // Without sign-in the leaderboard load is skipped and the record panel is not filled from
        // here.
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            ILeaderboard lb = PlayGamesPlatform.Instance.CreateLeaderboard();
            lb.id = GPGSIds.leaderboard_top_star_collectors;

            lb.userScope = UserScope.Global;
            lb.timeScope = TimeScope.AllTime;
            // LoadScores is asynchronous; the callback can run on a later frame, after Start has
            // returned.
            lb.LoadScores(ok =>
            {
                if (ok)
                {
                    LoadUsersAndDisplay(lb);
                }
                else
                {
                    Debug.Log("Error retrieving leaderboardi");
                }
            });
        }
    }


    /// <summary>
    /// Collects the user ids of the loaded scores and loads their profiles. The profile callback
    /// then compares the local player's rank with StaticInfo.Old_Record, fills the record panel and
    /// starts its ten-second display.
    /// </summary>
    internal void LoadUsersAndDisplay(ILeaderboard lb)
    {
        // get the user ids
        List<string> userIds = new List<string>();
        foreach (IScore score in lb.scores)
        {
            userIds.Add(score.userID);
        }
        // load the profiles
        Social.LoadUsers(userIds.ToArray(), (users) =>
        {


            // -1 marks that no rank is stored yet: the first report becomes its own baseline and
            // so shows a change of 0.
            if (StaticInfo.Old_Record == -1)
            {
                StaticInfo.Old_Record = lb.localUserScore.rank;
            }

            // Rank numbers count down toward the top, so a negative change is a climb: old rank 15
            // and new rank 12 give -3, shown as 3 with the first triangle texture.
            int Change = lb.localUserScore.rank - StaticInfo.Old_Record;
            ShowRecordPanel = true;
            TimeHidePanelRecord = 10;
            UI_Record.transform.FindChild("Info_Change").GetComponent<Text>().text = Mathf.Abs(Change).ToString();

            if (Change <= 0)
            {
               UI_Record.transform.FindChild("Triangle").GetComponent<RawImage>().texture = UI_TexTriangle[0];
            }
            else
            {
                UI_Record.transform.FindChild("Triangle").GetComponent<RawImage>().texture = UI_TexTriangle[1];
            }

            // Stored after the comparison so the next report measures from this rank.
            StaticInfo.Old_Record = lb.localUserScore.rank;
            UI_Record.transform.FindChild("Info_Record").GetComponent<Text>().text = StaticInfo.RusEngText["RankScore"] + lb.localUserScore.rank.ToString() + '\n' + StaticInfo.RusEngText["GiveStars"] + lb.localUserScore.value.ToString();
        });
    }




    // Use this for initialization
    void Start()
    {

        // Forces normal time scale, since the carousel tween and the panel timer both scale with
        // Time.deltaTime.
        Time.timeScale = 1.0f;
        // The title is left on a press, so its release arrives here: it is not a swipe.
        OldMouse = Input.mousePosition;

        // The three loads come before any label, since every text below reads the StaticInfo
        // fields they fill.
        StaticInfo.GetSaveInfo(); //Получаем сохранения
        StaticInfo.LoadAllInfo_Lab(); 
        StaticInfo.LoadAllInfo(); //Загружаем все данные из файлов
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlayMusic(1);


        //Текст Компании
        UI_CampanyLevel.GetComponent<Text>().text = StaticInfo.RusEngText["Select_Company"];
        GameObject.Find("but_Skills").transform.FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Shop"];
        GameObject.Find("but_Record").transform.FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Records"];

        //Текст на панели валюты
        UI_Money.GetComponent<Text>().text = StaticInfo.CountMoneyPlayer.ToString();
        UI_PS.GetComponent<Text>().text = StaticInfo.CountPSPlayer.ToString();

        //Надпись в левой части страницы CompLevel
        Mas_Campany[0].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.RusEngText["Title_Cam_Lab"];

        //Информация по прогрессу
        Vector2 Info_Rank = StaticInfo.GetIndexRank(StaticInfo.GetCountStars(0));
        // Shows the stars still needed for the next rank: CountToRank[x] minus y, the stars
        // already counted within the current rank.
        UI_LineXP.transform.FindChild("Stars").GetComponent<Text>().text = StaticInfo.RusEngText["More"] + (StaticInfo.CountToRank[(int)Info_Rank.x] - (int)Info_Rank.y).ToString();
        UI_LineXP.transform.FindChild("Rank").GetComponent<Text>().text = StaticInfo.RusEngText["Rank"] + StaticInfo.Mas_NameRank[(int)Info_Rank.x];

        // Bar width in pixels out of 400: with CountToRank[x] = 50 and y = 20 it is 400 / 50 * 20
        // = 160; a surplus or the last rank index 9 pins it at 400.
        float Scale = 400 / ((float)StaticInfo.CountToRank[(int)Info_Rank.x]) * Info_Rank.y;
        if (Scale > 400 || (int)Info_Rank.x == 9)
        {
            Scale = 400;
        }

        UI_LineXP.transform.FindChild("LineXPReal").gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Scale, UI_LineXP.transform.FindChild("LineXPReal").gameObject.GetComponent<RectTransform>().sizeDelta.y);
        // The uv width follows the bar width, 160 / 400 = 0.4 in that example, so the texture is
        // cut off rather than squeezed.
        UI_LineXP.transform.FindChild("LineXPReal").gameObject.GetComponent<RawImage>().uvRect = new Rect(0.0f, 0.0f, Scale / 400.0f, 1.0f);
        // The marker sits at the bar's right end, x = Scale.
        UI_LineXP.transform.FindChild("PointXP").gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(Scale, UI_LineXP.transform.FindChild("PointXP").gameObject.GetComponent<RectTransform>().anchoredPosition.y);

        //Подпись на кнопках входа
        for (int i = 0; i < 3; i++)
        {
            // Mas_Campany must hold at least three pages in Lab, Normal, Isp order; every index in
            // this class relies on it.
            Mas_Campany[i].transform.FindChild("Button").transform.FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Play"];
        }


        // Lab page: when unlocked it shows level and star counts. When locked it hides them and
        // the play button, shows the price text and uses the locked sprite. BuyCampany later
        // reverses the locked state in place.
        if (StaticInfo.Save_Access_Lab > 0)
        {
            Mas_Campany[0].transform.FindChild("Current_Level").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_CurLevel"];
            Mas_Campany[0].transform.FindChild("Count_Levels").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_CountLevel"];
            Mas_Campany[0].transform.FindChild("Count_Stars").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_Stars"];
            Mas_Campany[0].transform.FindChild("Current_Level_text").gameObject.GetComponent<Text>().text = StaticInfo.Save_LastLevel_Lab.ToString();
            Mas_Campany[0].transform.FindChild("Count_Level_text").gameObject.GetComponent<Text>().text = StaticInfo.CountLevel_Lab.ToString();
            // Star totals are shown against fixed maxima, 900 here and 90 for the Normal page.
            Mas_Campany[0].transform.FindChild("Count_Stars_text").gameObject.GetComponent<Text>().text = StaticInfo.GetCountStars(1).ToString()+"/900";
            Mas_Campany[0].transform.FindChild("Access").gameObject.SetActive(false);
        }
        else
        {
            Mas_Campany[0].transform.FindChild("Access").gameObject.transform.FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Campany_OpenAccess"];
            Mas_Campany[0].transform.FindChild("Current_Level").gameObject.SetActive(false);
            Mas_Campany[0].transform.FindChild("Count_Levels").gameObject.SetActive(false);
            Mas_Campany[0].transform.FindChild("Current_Level_text").gameObject.SetActive(false);
            Mas_Campany[0].transform.FindChild("Count_Level_text").gameObject.SetActive(false);
            Mas_Campany[0].transform.FindChild("Button").gameObject.SetActive(false);
            Mas_Campany[0].transform.FindChild("Count_Stars").gameObject.SetActive(false);
            Mas_Campany[0].transform.FindChild("Count_Stars_text").gameObject.SetActive(false);
            Mas_Campany[0].gameObject.GetComponent<Image>().sprite = Mas_Zamok_No[0];
        }

        // The Normal page has no lock and is always filled.
        Mas_Campany[1].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.RusEngText["Title_Cam_Normal"];
        Mas_Campany[1].transform.FindChild("Current_Level").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_CurLevel"];
        Mas_Campany[1].transform.FindChild("Count_Levels").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_CountLevel"];
        Mas_Campany[1].transform.FindChild("Count_Stars").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_Stars"];
        Mas_Campany[1].transform.FindChild("Current_Level_text").gameObject.GetComponent<Text>().text = StaticInfo.Save_LastLevel.ToString();
        Mas_Campany[1].transform.FindChild("Count_Level_text").gameObject.GetComponent<Text>().text = StaticInfo.CountLevel.ToString();
        Mas_Campany[1].transform.FindChild("Count_Stars_text").gameObject.GetComponent<Text>().text = StaticInfo.GetCountStars(2).ToString()+"/90";


        // Stake per completed series, indexed by Save_Seria_Complete, so that value must stay
        // between 0 and 19; a value of 3 gives a stake of 100. The same table appears in
        // BuyCampany and GoIsp, and all three copies must match or the shown stake would differ
        // from the one charged.
        int[] Stavki = { 25, 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 325, 350, 400, 425, 450, 475, 500, 550 };

        Mas_Campany[2].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.RusEngText["Title_Cam_Isp"];
        // Isp page follows the same locked and unlocked pattern as the Lab page.
        if (StaticInfo.Save_Access_Isp > 0)
        {
            Mas_Campany[2].transform.FindChild("Diff").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_Diff"] + StaticInfo.Save_Seria_Complete.ToString()+'\n'+ StaticInfo.RusEngText["Campany_Podr"];
            Mas_Campany[2].transform.FindChild("Stavka").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_Stavka"] + Stavki[StaticInfo.Save_Seria_Complete].ToString();
            Mas_Campany[2].transform.FindChild("CountMoney").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_WinMoney"] + '\n' + StaticInfo.Save_Seria_WinMoney.ToString();
            Mas_Campany[2].transform.FindChild("Access").gameObject.SetActive(false);
        }
        else
        {
            Mas_Campany[2].transform.FindChild("Access").gameObject.transform.FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Campany_OpenAccess"];
            Mas_Campany[2].transform.FindChild("Diff").gameObject.SetActive(false);
            Mas_Campany[2].transform.FindChild("Stavka").gameObject.SetActive(false);
            Mas_Campany[2].transform.FindChild("CountMoney").gameObject.SetActive(false);
            Mas_Campany[2].transform.FindChild("Button").gameObject.SetActive(false);
            Mas_Campany[2].gameObject.GetComponent<Image>().sprite = Mas_Zamok_No[1];
        }


        // Called last so the achievement checks see the freshly loaded money, PS and star values.
        SendInfoGoogle();
    }


    /// <summary>
    /// Shared handler for the two side-page buttons, index 0 for Lab and 1 for Isp. With Normal
    /// centred, a press only scrolls to that page. With a side page centred it tries to buy: 100
    /// money for Lab, 500 for Isp, saving the access flag and unlocking the page widgets at once.
    /// Without enough money nothing is bought.
    /// </summary>
    public void BuyCampany(int index)
    {
        if (CurrentIndex == 2) //Если мы в Normal, покупать некого
            switch (index)
            {
                case 0: { TouchLevel(1); break; }
                case 1: { TouchLevel(3); break; }
            }
        else
        {
            switch(index)
            {
                case 0:
                    {
                        if (StaticInfo.CountMoneyPlayer >= 100)
                        {
                            StaticInfo.CountMoneyPlayer -= 100;
                            StaticInfo.Save_Access_Lab = 1;
                            // Saved at once so the access flag and the lowered balance persist.
                            StaticInfo.SaveInfo();
                        Mas_Campany[0].transform.FindChild("Current_Level").gameObject.SetActive(true);
                        Mas_Campany[0].transform.FindChild("Button").gameObject.SetActive(true);
                        Mas_Campany[0].transform.FindChild("Count_Levels").gameObject.SetActive(true);
                        Mas_Campany[0].transform.FindChild("Current_Level_text").gameObject.SetActive(true);
                        Mas_Campany[0].transform.FindChild("Count_Level_text").gameObject.SetActive(true);
                        Mas_Campany[0].transform.FindChild("Count_Stars").gameObject.SetActive(true);
                        Mas_Campany[0].transform.FindChild("Count_Stars_text").gameObject.SetActive(true);
                        Mas_Campany[0].transform.FindChild("Current_Level").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_CurLevel"];
                        Mas_Campany[0].transform.FindChild("Count_Levels").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_CountLevel"];
                        Mas_Campany[0].transform.FindChild("Current_Level_text").gameObject.GetComponent<Text>().text = StaticInfo.Save_LastLevel_Lab.ToString();
                        Mas_Campany[0].transform.FindChild("Count_Level_text").gameObject.GetComponent<Text>().text = StaticInfo.CountLevel_Lab.ToString();
                        Mas_Campany[0].transform.FindChild("Count_Stars").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_Stars"];
                        Mas_Campany[0].transform.FindChild("Count_Stars_text").gameObject.GetComponent<Text>().text = StaticInfo.GetCountStars(1).ToString() + "/900";
                        Mas_Campany[0].transform.FindChild("Access").gameObject.SetActive(false);
                        // The unlocked sprite replaces the locked one set in Start.
                        Mas_Campany[0].gameObject.GetComponent<Image>().sprite = Mas_Zamok_No[2];
                    }
                       break; }
                case 1:
                    {
                        if (StaticInfo.CountMoneyPlayer >= 500)
                        {
                            StaticInfo.CountMoneyPlayer -= 500;
                            StaticInfo.Save_Access_Isp = 1;
                            StaticInfo.SaveInfo();
                            int[] Stavki = { 25, 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 325, 350, 400, 425, 450, 475, 500, 550 };
                            Mas_Campany[2].transform.FindChild("Diff").gameObject.SetActive(true);
                            Mas_Campany[2].transform.FindChild("Stavka").gameObject.SetActive(true);
                            Mas_Campany[2].transform.FindChild("CountMoney").gameObject.SetActive(true);
                            Mas_Campany[2].transform.FindChild("Button").gameObject.SetActive(true);
                            Mas_Campany[2].gameObject.GetComponent<Image>().sprite = Mas_Zamok_No[3];
                            Mas_Campany[2].transform.FindChild("Diff").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_Diff"] + StaticInfo.Save_Seria_Complete.ToString() + '\n' + StaticInfo.RusEngText["Campany_Podr"];
                            Mas_Campany[2].transform.FindChild("Stavka").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_Stavka"] + Stavki[StaticInfo.Save_Seria_Complete].ToString();
                            Mas_Campany[2].transform.FindChild("CountMoney").gameObject.GetComponent<Text>().text = StaticInfo.RusEngText["Campany_WinMoney"] + '\n' + StaticInfo.Save_Seria_WinMoney.ToString();
                            Mas_Campany[2].transform.FindChild("Access").gameObject.SetActive(false);
                        }
                        break;

                    }
            }

            // Runs after both purchases and after failed ones, which leave the balance unchanged.
            UI_Money.GetComponent<Text>().text = StaticInfo.CountMoneyPlayer.ToString(); //Обновляем панельку наличности
        }
    }

    /// <summary>
    /// Starts an Isp run. The stake for the current series level is charged from the balance and
    /// also subtracted from Save_Seria_WinMoney, and the data is saved. Game_Scene then loads with
    /// Type_Campany 2 and Current_Level set to the series level. With too little money it returns
    /// with no effect and no sound.
    /// </summary>
    public void GoIsp()
    {
        int[] Stavki = { 25, 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 325, 350, 400, 425, 450, 475, 500, 550 };
        // Example: Save_Seria_Complete 0 needs 25 money; with a balance of 20 the call returns.
        if (StaticInfo.CountMoneyPlayer < Stavki[StaticInfo.Save_Seria_Complete])
        {
            return;
        }
        else
        {
            StaticInfo.Type_Campany = 2;
            StaticInfo.Current_Level = StaticInfo.Save_Seria_Complete;
            StaticInfo.CountMoneyPlayer -= Stavki[StaticInfo.Save_Seria_Complete];
            StaticInfo.Save_Seria_WinMoney -= Stavki[StaticInfo.Save_Seria_Complete];
            // Saved before the scene load so the charged stake is kept.
            StaticInfo.SaveInfo();
            Application.LoadLevel("Game_Scene");
        }
    }

    public void ToCompany(int Type)      //Функция управления скрипта, если нажата кнопка перехода к компании
    {
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0,0.0f);
        // Set before LoadLevel, since StaticInfo is how this method passes the choice on.
        StaticInfo.Type_Campany = Type; //Выставляем тип компании 
        Application.LoadLevel("Select_Scene");    //Запускаем таблицу с уровнями компаний
    }


    /// <summary>
    /// Opens Nagrad_Scene after the click sound, setting StaticInfo.Old_Screen to 0 first.
    /// </summary>
    public void ToNagrad()
    {
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0.0f);
        StaticInfo.Old_Screen = 0;
        Application.LoadLevel("Nagrad_Scene");
    }


    /// <summary>
    /// Called every frame from Update; Escape quits. A swipe is a press and release more than 30
    /// pixels apart horizontally. A press at x 500 released at 440 gives -60 and asks for the next
    /// page, while a release at 560 asks for the previous one. Shorter moves count as taps and
    /// leave paging to the buttons.
    /// </summary>
    public void InputControl()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Input.GetMouseButtonDown(0))
        {
            OldMouse = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            Vector3 DeltaMove = Input.mousePosition - OldMouse;
            // The bounds keep requests inside pages 1 to 3; TouchLevel still drops them during a
            // tween.
            if (DeltaMove.x < -30.0f && CurrentIndex < 3)
            {
                TouchLevel(CurrentIndex + 1);
            }
            if (DeltaMove.x > 30.0f && CurrentIndex > 1)
            {
                TouchLevel(CurrentIndex - 1);
            }
        }
    }

    /// <summary>
    /// Moves the carousel one page toward Index, whatever the distance, by changing CurrentIndex
    /// and starting the tween; the terms with 4 treat 4 and 1 as neighbours. Nothing happens while
    /// NoControl is set or when Index equals CurrentIndex.
    /// </summary>
    public void TouchLevel(int Index)
    {
        if (NoControl)
        {
            return;
        }

        // Step down: CurrentIndex drops before the tween starts, so Update's Dir false branch sees
        // the new index, 1 or 2.
        if ((Index < CurrentIndex && !(Index == 1 && CurrentIndex == 4)) || (Index == 4 && CurrentIndex == 1))
        {
            Scalar = 0;
            Dir = false;
            StartMove = true;
            CurrentIndex--;
            NoControl = true;
            GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0.0f);
        }

        // Checked after the first step; in the ordinary cases it cannot also fire, because the
        // decrement leaves CurrentIndex at or above Index.
        if ((Index > CurrentIndex && !(Index == 4 && CurrentIndex == 1)) || (Index == 1 && CurrentIndex == 4))
        {
            Scalar = 0;
            Dir = true;
            StartMove = true;
            CurrentIndex++;
            NoControl = true;
            GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0.0f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        InputControl();


        // The panel slides 4 pixels per frame between x -90 (shown) and x 120 (hidden), so its
        // speed follows the frame rate.
        if (ShowRecordPanel)
        {
            if (UI_Record.GetComponent<RectTransform>().anchoredPosition.x > -90)
            {
                UI_Record.GetComponent<RectTransform>().anchoredPosition = new Vector2(UI_Record.GetComponent<RectTransform>().anchoredPosition.x - 4, UI_Record.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }
        else
        {
            if (UI_Record.GetComponent<RectTransform>().anchoredPosition.x < 120)
            {
                UI_Record.GetComponent<RectTransform>().anchoredPosition = new Vector2(UI_Record.GetComponent<RectTransform>().anchoredPosition.x + 4, UI_Record.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }

        // Counts down every frame, even while hidden; the panel slides out after the ten seconds
        // set by LoadUsersAndDisplay.
        TimeHidePanelRecord -= Time.deltaTime;
        if (TimeHidePanelRecord < 0)
        {
            ShowRecordPanel = false;
        }


        if (StartMove == true)
        {
            if (!Dir)
            {
                // Four slots: 0 off-screen left, 1 left, 2 centre, 3 right. After a step to page 1
                // they hold null, Lab, Normal, Isp; after a step to page 2 they hold Lab, Normal,
                // Isp, null. These are the only values CurrentIndex can have after a step down
                // from 2 or 3, and a null slot has no page to move.
                List<GameObject> CurrentPos = new List<GameObject>();
                switch (CurrentIndex)
                {
                    case 1:
                        {
                            CurrentPos.Add(null);
                            CurrentPos.Add(Mas_Campany[0]);
                            CurrentPos.Add(Mas_Campany[1]);
                            CurrentPos.Add(Mas_Campany[2]);
                            break;
                        }
                    case 2:
                        {
                            CurrentPos.Add(Mas_Campany[0]);
                            CurrentPos.Add(Mas_Campany[1]);
                            CurrentPos.Add(Mas_Campany[2]);
                            CurrentPos.Add(null);
                            break;
                        }
                }

                // The clamp comes before placing the pages, so the last frame puts each page
                // exactly at its end pose and ends the move. With 0.05 s frames Scalar runs 0,
                // 0.3, 0.6, 0.9, then 1.2, which is clamped to 1 on the fifth frame.
                if (Scalar > 1)
                {
                    NoControl = false;
                    Scalar = 1.0f;
                    StartMove = false;
                }


                if (CurrentPos[0] != null)
                {
                    // Each pose is a linear blend, start + (end - start) * Scalar. Slot 0 enters
                    // from x -700 to the left spot at -278, turning from 270 to 330 degrees about
                    // Y.
                    CurrentPos[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-700, -27, 0) + (new Vector3(-278, -27, 0) - new Vector3(-700, -27, 0)) * Scalar;
                    CurrentPos[0].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270 + 60 * Scalar, 0);
                    CurrentPos[0].GetComponent<RectTransform>().localScale = new Vector3(0.4f, 0.4f, 1.0f);
                    CurrentPos[0].transform.FindChild("Button").GetComponent<Button>().interactable = false;
                }
                // Slot 1 becomes the centre page: it moves to (0, -48), turns to face front at
                // 360, grows from 0.4 to 0.8 scale, and has the only enabled button.
                CurrentPos[1].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-278, -27, 0) + (new Vector3(0, -48, 0) - new Vector3(-278, -27, 0)) * Scalar;
                CurrentPos[1].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 330 + 30 * Scalar, 0);
                CurrentPos[1].GetComponent<RectTransform>().localScale = new Vector3(0.4f + 0.4f * Scalar, 0.4f + 0.4f * Scalar, 1.0f);
                CurrentPos[1].transform.FindChild("Button").GetComponent<Button>().interactable = true;


                // The old centre page moves to the right spot at 278, shrinking back to 0.4 with
                // its button disabled.
                CurrentPos[2].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -48, 0) + (new Vector3(278, -27, 0) - new Vector3(0, -48, 0)) * Scalar;
                CurrentPos[2].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 360 + 30 * Scalar, 0);
                CurrentPos[2].GetComponent<RectTransform>().localScale = new Vector3(0.8f - 0.4f * Scalar, 0.8f - 0.4f * Scalar, 1.0f);
                CurrentPos[2].transform.FindChild("Button").GetComponent<Button>().interactable = false;
                if (CurrentPos[3] != null)
                {
                    // The right page leaves to x 700 off-screen, turning edge-on at 450 degrees.
                    CurrentPos[3].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(278, -27, 0) + (new Vector3(700, -27, 0) - new Vector3(278, -27, 0)) * Scalar;
                    CurrentPos[3].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 390 + 60 * Scalar, 0);
                    CurrentPos[3].GetComponent<RectTransform>().localScale = new Vector3(0.4f, 0.4f, 1.0f);
                    CurrentPos[3].transform.FindChild("Button").GetComponent<Button>().interactable = false;
                }
                // Added after placing, so the first frame of a move draws the start pose with
                // Scalar 0; six per second makes a move last about a sixth of a second.
                Scalar += Time.deltaTime * 6;
            }
            else
            {
                // Mirror of the branch above for a step up: once CurrentIndex is 2 or 3, the slot
                // lists match those for pages 1 and 2 above, and each page moves one spot to the
                // left.
                List<GameObject> CurrentPos = new List<GameObject>();
                switch (CurrentIndex)
                {
                    case 2:
                        {
                            CurrentPos.Add(null);
                            CurrentPos.Add(Mas_Campany[0]);
                            CurrentPos.Add(Mas_Campany[1]);
                            CurrentPos.Add(Mas_Campany[2]);
                            break;
                        }
                    case 3:
                        {
                            CurrentPos.Add(Mas_Campany[0]);
                            CurrentPos.Add(Mas_Campany[1]);
                            CurrentPos.Add(Mas_Campany[2]);
                            CurrentPos.Add(null);
                            break;
                        }
                }

                if (Scalar > 1)
                {
                    NoControl = false;
                    Scalar = 1.0f;
                    StartMove = false;
                }

                if (CurrentPos[0] != null)
                {
                    // The left page exits to x -700, turning edge-on at 270 degrees.
                    CurrentPos[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-278, -27, 0) + (new Vector3(-700, -27, 0) - new Vector3(-278, -27, 0)) * Scalar;
                    CurrentPos[0].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 330 - 60 * Scalar, 0);
                    CurrentPos[0].GetComponent<RectTransform>().localScale = new Vector3(0.4f, 0.4f, 1.0f);
                    CurrentPos[0].transform.FindChild("Button").GetComponent<Button>().interactable = false;
                }
                // The old centre page shrinks into the left spot.
                CurrentPos[1].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -48, 0) + (new Vector3(-278, -27, 0) - new Vector3(0, -48, 0)) * Scalar;
                CurrentPos[1].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 360 - 30 * Scalar, 0);
                CurrentPos[1].GetComponent<RectTransform>().localScale = new Vector3(0.8f - 0.4f * Scalar, 0.8f - 0.4f * Scalar, 1.0f);
                CurrentPos[1].transform.FindChild("Button").GetComponent<Button>().interactable = false;


                // The right page becomes the centre and gets the only enabled button.
                CurrentPos[2].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(278, -27, 0) + (new Vector3(0, -48, 0) - new Vector3(278, -27, 0)) * Scalar;
                CurrentPos[2].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 30 - 30 * Scalar, 0);
                CurrentPos[2].GetComponent<RectTransform>().localScale = new Vector3(0.4f + 0.4f * Scalar, 0.4f + 0.4f * Scalar, 1.0f);
                CurrentPos[2].transform.FindChild("Button").GetComponent<Button>().interactable = true;
                if (CurrentPos[3] != null)
                {
                    // The page off-screen right enters the right spot at 278.
                    CurrentPos[3].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(700, -27, 0) + (new Vector3(278, -27, 0) - new Vector3(700, -27, 0)) * Scalar;
                    CurrentPos[3].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 90 - 60 * Scalar, 0);
                    CurrentPos[3].GetComponent<RectTransform>().localScale = new Vector3(0.4f, 0.4f, 1.0f);
                    CurrentPos[3].transform.FindChild("Button").GetComponent<Button>().interactable = false;
                }
                Scalar += Time.deltaTime * 6;
            }
        }
    }
}
