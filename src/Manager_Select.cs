/*
 * Drives the level-select screen. On load it opens at the level after the last one saved, fills a
 * four-card carousel with the previous, current and next level of the chosen campaign, and draws a
 * star progress bar. At the end of Start it reports stars, money and PS counts to Google Play
 * Games, then shows the player's leaderboard rank change in a slide-in panel. Taps, buttons and
 * horizontal swipes go through TouchLevel, which refills the card about to slide in, shifts
 * StaticInfo.Current_Level and CurrentIndex, and locks input. Update then tweens all four cards
 * over about a seventh of a second and unlocks input. SetMultyMov queues several steps in
 * MultyMove, which Update plays one per finished tween, and the static OldStars keeps its value
 * across scene loads so the bar can grow from the last shown count.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using UnityEngine.UI;

public class Manager_Select : MonoBehaviour {
    /// <summary>
    /// Set by TouchLevel when a step begins and cleared by Update once Scalar passes 1. While it is
    /// set, Update tweens the cards and holds back queued MultyMove steps.
    /// </summary>
    bool StartMove;
    bool Dir; //Направление true - вправо , false - влево
    /// <summary>
    /// Tween progress from 0 to 1 for the current carousel step. TouchLevel resets it to 0 and
    /// Update adds seven times the frame time, so a step lasts roughly 0.14 seconds of scaled time.
    /// </summary>
    float Scalar;
    public GameObject UI_SelectLevel;
    /// <summary>
    /// Star progress bar. Its children Stars, Rank, LineXPReal and PointXP are found by name in
    /// Start and Update.
    /// </summary>
    public GameObject UI_LineXP;
    /// <summary>
    /// The four level cards. With CurrentIndex c at rest, card c-1 sits in the centre, card (c-2)
    /// mod 4 on the left, card c mod 4 on the right and card (c+1) mod 4 off screen. At start c is
    /// 2, so cards 0, 1 and 2 show the previous, current and next level and card 3 waits off
    /// screen.
    /// </summary>
    public List<GameObject> Mas_Level;
    /// <summary>
    /// Set by TouchLevel when a step starts and cleared by Update at the end of the tween. While it
    /// is true, TouchLevel returns at once, so taps and swipes made mid-animation are dropped
    /// rather than queued.
    /// </summary>
    bool NoControl;
    /// <summary>
    /// Pointer position at the last left-button press; InputControl compares the release position
    /// against it to detect a swipe.
    /// </summary>
    Vector3 OldMouse;
    /// <summary>
    /// Card backgrounds for locked and unlocked levels of campaign type 1; the Lab_ pair below
    /// plays the same role for campaign type 0.
    /// </summary>
    public Sprite Zamok;
    public Sprite NoZamok;

    public Sprite Lab_Zamok;
    public Sprite Lab_NoZamok;

    /// <summary>
    /// Button sprite put on every card in Start when the campaign type is 0.
    /// </summary>
    public Sprite Lab_Button;
    public GameObject UI_Money;
    public GameObject UI_PS;
    /// <summary>
    /// Record panel with children Info_Change, Triangle and Info_Record, filled by
    /// LoadUsersAndDisplay and slid in and out by Update.
    /// </summary>
    public GameObject UI_Record;
    /// <summary>
    /// When true, Update slides UI_Record in toward x = -90; otherwise it slides it out toward x =
    /// 120.
    /// </summary>
    bool ShowRecordPanel;
    /// <summary>
    /// Seconds left before the record panel hides. LoadUsersAndDisplay sets it to 10 and Update
    /// counts it down. It starts at 0, so the panel is told to hide from the first frame until a
    /// leaderboard result arrives.
    /// </summary>
    float TimeHidePanelRecord;

    /// <summary>
    /// Arrow textures for the record panel: element 0 when the rank number stayed the same or
    /// dropped, element 1 when it rose.
    /// </summary>
    public List<Texture> UI_TexTriangle;

    /// <summary>
    /// Pending carousel steps: positive values step forward, negative values step back. Update runs
    /// one step each time the previous tween has ended, and zeroes the count when the first or last
    /// level is reached.
    /// </summary>
    public int MultyMove;

    int CurrentIndex = 2; //Номер текущей цифры от 1 - 4. Цифры двигаются по часовой

    /// <summary>
    /// Star count last drawn on the progress bar; -1 means nothing has been drawn yet in this run.
    /// Update raises it by 0.06 per frame until it reaches the saved star count, so the bar grows
    /// after new stars are earned.
    /// </summary>
    public static float OldStars = -1;

    /// <summary>
    /// Adds Value to the queued step count after a click sound. The steps run later from Update,
    /// one per tween, and TouchLevel stays silent for them because MultyMove is non-zero when it is
    /// called.
    /// </summary>
    public void SetMultyMov(int Value) {
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0);
        this.MultyMove += Value;
    }

    /// <summary>
    /// Plays the click sound and asks the social platform for its leaderboard UI; SendInfoGoogle
    /// sets the star board as the default one it opens.
    /// </summary>
    public void ShowRecord() {
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0);
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Posts the star total to the leaderboard, then reports full progress for every rank, money
    /// and PS achievement whose threshold is met. When the player is signed in, it loads the global
    /// all-time board so LoadUsersAndDisplay can show the rank change. Achievements already met are
    /// reported again on each call, and the callbacks ignore the result.
    /// </summary>
    void SendInfoGoogle() {
        Social.ReportScore(StaticInfo.GetCountStars(0), GPGSIds.leaderboard_top_star_collectors, (bool success) => {
                // handle success or failure
            });

       // x is used by Start as the rank index into Mas_NameRank. Each test below reports one more
       // rank achievement, so x = 3 reports ranks 1, 2 and 3, and x = 9 reports all nine.
       Vector2 ran = StaticInfo.GetIndexRank(StaticInfo.GetCountStars(0));

        if (ran.x>0) {
            
            Social.ReportProgress("ACHIEVEMENT_RANK_1", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (ran.x > 1) {
            Social.ReportProgress("ACHIEVEMENT_RANK_2", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (ran.x > 2) {
            Social.ReportProgress("ACHIEVEMENT_RANK_3", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (ran.x > 3) {
            Social.ReportProgress("ACHIEVEMENT_RANK_4", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (ran.x > 4) {
            Social.ReportProgress("ACHIEVEMENT_RANK_5", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (ran.x > 5) {
            Social.ReportProgress("ACHIEVEMENT_RANK_6", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (ran.x > 6) {
            Social.ReportProgress("ACHIEVEMENT_RANK_7", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (ran.x > 7) {
            Social.ReportProgress("ACHIEVEMENT_RANK_8", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (ran.x > 8) {
            Social.ReportProgress("ACHIEVEMENT_RANK_9", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }

     


        // Money thresholds are cumulative in the same way: with 1600 money, the 100, 500 and 1500
        // achievements are reported.
        if (StaticInfo.CountMoneyPlayer >= 100) {
            Social.ReportProgress("ACHIEVEMENT_MONEY_100", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (StaticInfo.CountMoneyPlayer >= 500) {
            Social.ReportProgress("ACHIEVEMENT_MONEY_500", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (StaticInfo.CountMoneyPlayer >= 1500) {
            Social.ReportProgress("ACHIEVEMENT_MONEY_1500", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (StaticInfo.CountMoneyPlayer >= 3000) {
            Social.ReportProgress("ACHIEVEMENT_MONEY_3000", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (StaticInfo.CountMoneyPlayer >= 5000) {
            Social.ReportProgress("ACHIEVEMENT_MONEY_5000", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (StaticInfo.CountMoneyPlayer >= 10000) {
            Social.ReportProgress("ACHIEVEMENT_MONEY_10000", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }

        // Same pattern for the PS count: a count of 120 reports the 30 and 100 achievements.
        if (StaticInfo.CountPSPlayer >= 30) {
            Social.ReportProgress("ACHIEVEMENT_PS_30", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (StaticInfo.CountPSPlayer >= 100) {
            Social.ReportProgress("ACHIEVEMENT_PS_100", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (StaticInfo.CountPSPlayer >= 500) {
            Social.ReportProgress("ACHIEVEMENT_PS_500", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }
        if (StaticInfo.CountPSPlayer >= 1000) {
            Social.ReportProgress("ACHIEVEMENT_PS_1000", 100.0d, (bool success) => {
                    // handle success or failure
                });

        }

        // Makes the star board the one the platform's leaderboard UI opens, which ShowRecord
        // relies on.
        GooglePlayGames.PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI(GPGSIds.leaderboard_top_star_collectors);
        // The rank fetch happens only when signed in; otherwise this call does not fill or show
        // the record panel.
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
            // Create the leaderboard
            ILeaderboard lb = GooglePlayGames.PlayGamesPlatform.Instance.CreateLeaderboard();
            lb.id = GPGSIds.leaderboard_top_star_collectors;
            lb.userScope = UserScope.Global;
            lb.timeScope = TimeScope.AllTime;
            // LoadScores is asynchronous. On success the board, including localUserScore, is
            // handed on; on failure only a log line is written.
            lb.LoadScores(ok => {
                    if (ok)
                        LoadUsersAndDisplay(lb);
                    else
                        Debug.Log("Error retrieving leaderboardi");
                });
        }
    }

    /// <summary>
    /// Loads the profiles of the users on the fetched board page. In the callback it compares the
    /// local player's rank with the one kept in StaticInfo.Old_Record, shows the difference with an
    /// arrow in UI_Record for ten seconds, and stores the new rank for the next comparison.
    /// </summary>
    internal void LoadUsersAndDisplay(ILeaderboard lb) {
        // get the user ids
        List<string> userIds = new List<string>();

        // Collects the user id of each score returned by LoadScores.
        foreach (IScore score in lb.scores) {
            userIds.Add(score.userID);
        }
        // load the profiles and display

        Social.LoadUsers(userIds.ToArray(), (users) => {
                // With no stored rank yet, the current rank is taken as the old one, so the first
                // display shows a change of 0 with the element-0 arrow.
                if (StaticInfo.Old_Record == -1) {
                    StaticInfo.Old_Record = lb.localUserScore.rank;
                }
                // Rank numbers count down toward first place, so a negative difference is a climb.
                // For example, old rank 50 and new rank 42 give -8, shown as 8 with texture 0.
                int Dify = lb.localUserScore.rank - StaticInfo.Old_Record;
                // Setting the flag and timer here makes Update slide the panel in and hide it
                // again ten seconds later.
                ShowRecordPanel = true;
                TimeHidePanelRecord = 10;
                UI_Record.transform.FindChild("Info_Change").GetComponent<Text>().text = Mathf.Abs(Dify).ToString();
                if (Dify <= 0) {
                    UI_Record.transform.FindChild("Triangle").GetComponent<RawImage>().texture = UI_TexTriangle[0];
                } else {
                    UI_Record.transform.FindChild("Triangle").GetComponent<RawImage>().texture = UI_TexTriangle[1];
                }

                // Stored only after the difference is shown, so the next display measures the
                // change since this one.
                StaticInfo.Old_Record= lb.localUserScore.rank;


               


                // Shows the current rank and the score value, each after a localized label, on two
                // lines.
                UI_Record.transform.FindChild("Info_Record").GetComponent<Text>().text = StaticInfo.RusEngText["RankScore"] + lb.localUserScore.rank.ToString() + '\n' + StaticInfo.RusEngText["GiveStars"] + lb.localUserScore.value.ToString();
            });
    }

    // Use this for initialization
    void Start () {
        // Sets the localized captions of the three fixed buttons, each found by name when the
        // scene starts.
        GameObject.Find("but_Skills").transform.FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Shop"];
     GameObject.Find("but_Record").transform.FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Records"];
     GameObject.Find("but_Back").transform.FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Back"];
    

 



        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlayMusic(1);

        // The card tween and the record-panel timer in Update advance by Time.deltaTime, which
        // would stay 0 if the time scale were left at 0.
        Time.timeScale = 1;
        // Loads saved progress for both campaigns before the level counters and arrays are read
        // below.
        StaticInfo.GetSaveInfo();
        StaticInfo.LoadAllInfo_Lab();
        StaticInfo.LoadAllInfo();
        // Opens on the first unfinished level of the chosen campaign, clamped to the last level.
        // With 5 of 20 levels done, Current_Level becomes 6; with all 20 done it stays 20. Any
        // other campaign type leaves Current_Level as it was.
        switch (StaticInfo.Type_Campany) {
            case 0:
                StaticInfo.Current_Level =StaticInfo.Save_LastLevel_Lab + 1;
                if (StaticInfo.Current_Level > StaticInfo.CountLevel_Lab) {
                    StaticInfo.Current_Level = StaticInfo.CountLevel_Lab;
                }
                break;
            case 1:
                StaticInfo.Current_Level = StaticInfo.Save_LastLevel + 1;
                if (StaticInfo.Current_Level > StaticInfo.CountLevel) {
                    StaticInfo.Current_Level = StaticInfo.CountLevel;
                }
                break;

        }



        // On the first visit in this run, or with no new stars since the bar was last drawn, the
        // bar is drawn at the current count and the count is remembered. Otherwise the bar is
        // drawn at the older count and Update grows it.
        if (OldStars == -1 || OldStars == StaticInfo.GetCountStars(0)) {


            int CountSt = StaticInfo.GetCountStars(0);
            Vector2 Answer = StaticInfo.GetIndexRank(CountSt);
            // The bar treats Answer.y as progress within rank Answer.x out of
            // CountToRank[Answer.x], so the caption shows how many stars remain.
            UI_LineXP.transform.FindChild("Stars").GetComponent<Text>().text = StaticInfo.RusEngText["More"] + (StaticInfo.CountToRank[(int)Answer.x] - (int)Answer.y).ToString();
            UI_LineXP.transform.FindChild("Rank").GetComponent<Text>().text = StaticInfo.RusEngText["Rank"] + StaticInfo.Mas_NameRank[(int)Answer.x];

            // Maps progress onto a 400-unit bar. With CountToRank 50 and progress 20, Scale is 8 ×
            // 20 = 160, clamped at 400. Rank index 9 always shows a full bar.
            float Scale = (400f / StaticInfo.CountToRank[(int)Answer.x]) * Answer.y;
            if (Scale > 400) {
                Scale = 400;
            }
            if ((int)Answer.x == 9) {
                Scale = 400;
            }

            // Width, visible texture fraction and marker position all use Scale, so the fill
            // texture is cropped rather than stretched; Scale 160 shows the left 0.4 of it.
            UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RectTransform>().sizeDelta = new Vector2(Scale, UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RectTransform>().sizeDelta.y);
            UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RawImage>().uvRect = new Rect(0, 0, Scale / 400f, 1);
            UI_LineXP.transform.FindChild("PointXP").GetComponent<RectTransform>().anchoredPosition = new Vector2(Scale, UI_LineXP.transform.FindChild("PointXP").GetComponent<RectTransform>().anchoredPosition.y);
           
            // Stores the whole count. Update compares against it every frame and stays idle while
            // the two match.
            OldStars = CountSt;
        } else {

            // OldStars may hold a fraction left by Update's 0.06 steps, for example 15.04. That
            // fails the equality test above even without new stars. Truncating draws the bar at
            // 15, and Update grows it only if the saved count is higher.
            int CountSt = (int)OldStars;
            Vector2 Answer = StaticInfo.GetIndexRank(CountSt);
            UI_LineXP.transform.FindChild("Stars").GetComponent<Text>().text = StaticInfo.RusEngText["More"] + (StaticInfo.CountToRank[(int)Answer.x] - (int)Answer.y).ToString();
            UI_LineXP.transform.FindChild("Rank").GetComponent<Text>().text = StaticInfo.RusEngText["Rank"] + StaticInfo.Mas_NameRank[(int)Answer.x];

            float Scale = (400f / StaticInfo.CountToRank[(int)Answer.x]) * Answer.y;
            if (Scale > 400) {
                Scale = 400;
            }
            if ((int)Answer.x == 9) {
                Scale = 400;
            }

            UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RectTransform>().sizeDelta = new Vector2(Scale, UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RectTransform>().sizeDelta.y);
            UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RawImage>().uvRect = new Rect(0, 0, Scale / 400f, 1);
            UI_LineXP.transform.FindChild("PointXP").GetComponent<RectTransform>().anchoredPosition = new Vector2(Scale, UI_LineXP.transform.FindChild("PointXP").GetComponent<RectTransform>().anchoredPosition.y);
        }

        UI_SelectLevel.GetComponent<Text>().text = StaticInfo.RusEngText["Select_Level"];
        UI_Money.GetComponent<Text>().text = StaticInfo.CountMoneyPlayer.ToString();
        UI_PS.GetComponent<Text>().text = StaticInfo.CountPSPlayer.ToString();

        // Level 1 has no previous level, so the left card is hidden; likewise, the right card is
        // hidden on the campaign's last level.
        if (StaticInfo.Current_Level == 1) {
            Mas_Level[0].SetActive(false);
        }
        if (StaticInfo.Current_Level == (StaticInfo.Type_Campany == 0 ? StaticInfo.CountLevel_Lab : StaticInfo.CountLevel)) {
            Mas_Level[2].SetActive(false);
        }
        // For the lab campaign, all four cards get the blue outline and lab sprites, including the
        // one off screen. Later code switches them only between Lab_Zamok and Lab_NoZamok and
        // changes text and stars.
        for (int i = 0; i < 4; i++) {

            if (StaticInfo.Type_Campany==0) {
                Mas_Level[i].GetComponent<Image>().sprite = Lab_NoZamok;
                Mas_Level[i].transform.FindChild("TitleLevel").GetComponent<Outline>().effectColor = new Color(0,28/255f, 217/255f);
                Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().color = new Color(96/255f, 103 / 255f, 1);
                Mas_Level[i].transform.FindChild("Button").GetComponent<Image>().sprite = Lab_Button;
                Mas_Level[i].transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = StaticInfo.RusEngText["Play"];
                
            }


        }

        // Fills the visible cards for campaign type 1. Card i shows data index Current_Level - 2 +
        // i: card 0 the previous level, card 1 the current and card 2 the next. The bounds skip
        // card 0 on level 1 and card 2 on the last level, so at Current_Level 1 only indices 0 and
        // 1 are read.
        for (int i = StaticInfo.Current_Level > 1 ? 0 : 1; i < (StaticInfo.Current_Level < StaticInfo.CountLevel ? 3 : 2); i++) {
            if (StaticInfo.Type_Campany == 1) {
                Mas_Level[i].GetComponent<Image>().sprite = NoZamok;
                // Mas_NameLevel and Mas_LevelsInfo are 0-based while Current_Level is 1-based, so
                // level n is entry n - 1.
                Mas_Level[i].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.Mas_NameLevel[StaticInfo.Current_Level - 2 + i];
                // A Prohod of 0 shows the not-completed caption; otherwise the completed caption
                // is followed by the count on a new line.
                if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 2 + i].Prohod == 0) {
                    Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_NoComplete"];
                } else {
                    Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_Complete"] + '\n' + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 2 + i].Prohod.ToString() + StaticInfo.RusEngText["Sel_Raz"];
                }
                // Money 0 shows a no-info caption instead of 0/MaxMoney.
                if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 2 + i].Money == 0) {
                    Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.RusEngText["Sel_NoInfo"];
                } else {
                    Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text =  StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 2 + i].Money.ToString() + "/" + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 2 + i].MaxMoney.ToString();
                }

                // Star1 to Star3 are shown for CountStars above 0, 1 and 2, so two stars turn on
                // Star1 and Star2.
                if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 2 + i].CountStars > 0) {
                    Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(true);
                } else {
                    Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                }

                if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 2 + i].CountStars > 1) {
                    Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(true);
                } else {
                    Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                }

                if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 2 + i].CountStars > 2) {
                    Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(true);
                } else {
                    Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                }

                // A level is locked once its data index exceeds Save_LastLevel. With 5 saved and
                // Current_Level 6, card 2 (index 6) is locked while card 1 (index 5) is playable.
                // Locked cards lose their captions, button and stars, and unlocked ones get them
                // back, because the same cards are reused.
                if (StaticInfo.Save_LastLevel < StaticInfo.Current_Level - 2 + i) {
                    Mas_Level[i].GetComponent<Image>().sprite = Zamok;
                    Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                } else {
                    Mas_Level[i].GetComponent<Image>().sprite = NoZamok;
                    Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(true);
                    Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(true);
                    Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(true);
                    Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(true);
                }

               
            }
        }


        // Same fill for the lab campaign, bounded by CountLevel_Lab and reading Mas_LevelsLabInfo.
        // Lab titles are built from a label plus the 1-based level number Current_Level - 1 + i
        // instead of a stored name.
        for (int i = StaticInfo.Current_Level > 1 ? 0 : 1; i < (StaticInfo.Current_Level < StaticInfo.CountLevel_Lab ? 3 : 2); i++) {
            if (StaticInfo.Type_Campany == 0) {

                Mas_Level[i].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.RusEngText["Lab_Laboratory"] + (StaticInfo.Current_Level-1+i).ToString();
                Mas_Level[i].transform.FindChild("TitleLevel").GetComponent<Outline>().effectColor = new Color(0, 28 / 255f, 217 / 255f);
                if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 2 + i].Prohod == 0) {
                    Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_NoComplete"];
                } else {
                    Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_Complete"] + '\n' + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 2 + i].Prohod.ToString() + StaticInfo.RusEngText["Sel_Raz"];
                }
                Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().color = new Color(96 / 255f, 103 / 255f, 1);

                if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 2 + i].Money == 0) {
                    Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.RusEngText["Sel_NoInfo"];
                } else {
                    Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 2 + i].Money.ToString() + "/" + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 2 + i].MaxMoney.ToString();
                }

                if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 2 + i].CountStars > 0) {
                    Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(true);
                } else {
                    Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                }

                if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 2 + i].CountStars > 1) {
                    Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(true);
                } else {
                    Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                }

                if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 2 + i].CountStars > 2) {
                    Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(true);
                } else {
                    Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                }

                // Same lock rule as above, checked against Save_LastLevel_Lab and using the lab
                // sprites.
                if (StaticInfo.Save_LastLevel_Lab < StaticInfo.Current_Level - 2 + i) {
                    Mas_Level[i].GetComponent<Image>().sprite = Lab_Zamok;
                    Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                    Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                } else {
                    Mas_Level[i].GetComponent<Image>().sprite = Lab_NoZamok;
                    Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(true);
                    Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(true);
                    Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(true);
                    Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(true);
                }

               
            }



        }
        // Runs last, so the cards and the bar are drawn before any platform call; the leaderboard
        // part finishes later in its callbacks.
        SendInfoGoogle();
    }

    /// <summary>
    /// Click sound, then back to the campaign choice scene; Escape in InputControl loads the same
    /// scene without the sound.
    /// </summary>
    public void ToCompany() {
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0);
        Application.LoadLevel("Select_Campany");

        }

    public void ToNagrad() {
        GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0);
        // Old_Screen is the campaign type plus 1, set before the scene change, so Back on the shop
        // and records screens returns to level select.
        StaticInfo.Old_Screen = StaticInfo.Type_Campany + 1;
        Application.LoadLevel("Nagrad_Scene");
    }

    /// <summary>
    /// Polled from Update each frame. Escape leaves for the campaign choice. A left-button press
    /// and release more than 30 pixels apart horizontally steps the carousel like a tap on the
    /// neighbouring card.
    /// </summary>
    public void InputControl () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.LoadLevel("Select_Campany");
        }

        if (Input.GetMouseButtonDown(0)) {
            OldMouse = Input.mousePosition;
        }

        // Swiping left (releasing more than 30 pixels left of the press) moves forward unless
        // already at the last level; swiping right moves back unless at level 1. Index may be 5 or
        // 0 here, and TouchLevel's comparisons handle both: 5 > 4 steps forward and 0 < 1 steps
        // back.
        if (Input.GetMouseButtonUp(0)) {
            Vector3 Razn = Input.mousePosition - OldMouse;
            if (Razn.x < -30 && StaticInfo.Current_Level < (StaticInfo.Type_Campany == 0 ? StaticInfo.CountLevel_Lab : StaticInfo.CountLevel)) {
                TouchLevel(CurrentIndex + 1);
            }
            if (Razn.x > 30 && StaticInfo.Current_Level > 1) {
                TouchLevel(CurrentIndex - 1);
            }
        }
    }

    /// <summary>
    /// Steps the carousel one level toward card position Index, which is 1 to 4, or 0 and 5 from
    /// InputControl. Before the tween starts, it refills the card that will slide in with the level
    /// two away from the old current one, or hides that card when no such level exists. It then
    /// changes Current_Level by one and locks input until Update finishes. Positions wrap, so Index
    /// 4 with CurrentIndex 1 is a step back and Index 1 with CurrentIndex 4 is a step forward.
    /// </summary>
    public void TouchLevel(int Index) {
        // A call during the tween does nothing and is not queued; queued MultyMove steps wait in
        // Update instead.
        if (NoControl)
            return;
        // Queued MultyMove steps are silent because SetMultyMov already played the click.
        if (MultyMove == 0) {
            GameObject.Find("MGForever").GetComponent<Manager_Title>().PlaySound(0, 0);
        }
        switch (StaticInfo.Type_Campany ) {
            case 0: //Лаборатория
                // Backward test: Index before CurrentIndex, except 1 with CurrentIndex 4 (a
                // forward wrap), plus 4 with CurrentIndex 1 (a backward wrap). At most one of the
                // two blocks runs per call, because after this one CurrentIndex is no longer below
                // Index and the forward test fails.
                if ((Index < CurrentIndex && !(Index == 1 && CurrentIndex == 4)) || (Index == 4 && CurrentIndex == 1)) {
                    Scalar = 0;
                    Dir = false;
                    StartMove = true;
                    // CurrentIndex wraps within 1 to 4, so 1 - 1 becomes 4.
                    CurrentIndex--;
                    if (CurrentIndex < 1) {
                        CurrentIndex += 4;
                    }

                    // The incoming left card is filled only when a level exists two before the
                    // current one; after the step it becomes the previous level.
                    if (StaticInfo.Current_Level > 2) {

                        // The new left slot is (CurrentIndex - 2) mod 4, using the
                        // already-decremented CurrentIndex. Going from 2 to 1 gives card 3, which
                        // Update brings in from x -700.
                        int i = ((CurrentIndex - 2) < 0) ? (CurrentIndex - 2 + 4) : (CurrentIndex - 2);
                        

                        Mas_Level[i].SetActive(true);
                        // Level number Current_Level - 2 is data index Current_Level - 3, read
                        // while Current_Level still holds the old value. From level 5, the
                        // incoming card shows lab level 3.
                        Mas_Level[i].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.RusEngText["Lab_Laboratory"] + (StaticInfo.Current_Level-2).ToString();

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 3].Prohod == 0) {
                            Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_NoComplete"];
                        } else {
                            Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_Complete"] + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 3].Prohod.ToString();
                        }

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 3].Money == 0) {
                            Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.RusEngText["Sel_NoInfo"];
                        } else {
                            Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 3].Money.ToString() + "/" + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 3].MaxMoney.ToString();
                        }

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 3].CountStars > 0) {
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 3].CountStars > 1) {
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level - 3].CountStars > 2) {
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                        }

                        // Same lock rule as in Start, applied to data index Current_Level - 3.
                        if (StaticInfo.Save_LastLevel_Lab < StaticInfo.Current_Level - 3) {
                            Mas_Level[i].GetComponent<Image>().sprite = Lab_Zamok;
                            Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);

                        } else {
                            Mas_Level[i].GetComponent<Image>().sprite = Lab_NoZamok;
                            Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(true);
                        }
                    } else {
                        // At Current_Level 2 or below, there is no level before the new current
                        // one, so the incoming card is hidden.
                        int i = ((CurrentIndex - 2) < 0) ? (CurrentIndex - 2 + 4) : (CurrentIndex - 2);
                        Mas_Level[i].SetActive(false);
                    }

                    // Changed only after the refill above, which reads the old value.
                    StaticInfo.Current_Level--;
                    // Cleared by Update when Scalar passes 1.
                    NoControl = true;
                }
                // Forward test, the mirror of the backward one.
                if ((Index > CurrentIndex && !(Index == 4 && CurrentIndex == 1)) || (Index == 1 && CurrentIndex == 4)) {
                    Scalar = 0;
                    Dir = true;
                    StartMove = true;
                    CurrentIndex++;
                    if (CurrentIndex > 4) {
                        CurrentIndex -= 4;
                    }

                    // The incoming card is refilled only when the new current level still has a
                    // successor. With 20 lab levels and Current_Level 18, the incoming card gets
                    // data index 19 (level 20); at 19 it is hidden.
                    if (StaticInfo.Current_Level < StaticInfo.CountLevel_Lab - 1) {


                        // The new right slot is CurrentIndex mod 4 after the increment. Going from
                        // 3 to 4 gives card 0, which Update brings in from x 700.
                        int i = (CurrentIndex > 3) ? (CurrentIndex - 4) : (CurrentIndex);

                        Mas_Level[i].SetActive(true);
                        // Title number Current_Level + 2 matches data index Current_Level + 1,
                        // since the counter has not been advanced yet.
                        Mas_Level[i].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.RusEngText["Lab_Laboratory"] + (StaticInfo.Current_Level+2).ToString();


                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level + 1].Prohod == 0) {
                            Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_NoComplete"];
                        } else {
                            Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_Complete"] + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level + 1].Prohod.ToString();
                        }

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level + 1].Money == 0) {
                            Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.RusEngText["Sel_NoInfo"];
                        } else {
                            Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level + 1].Money.ToString() + "/" + StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level + 1].MaxMoney.ToString();
                        }

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level + 1].CountStars > 0) {
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level + 1].CountStars > 1) {
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Mas_LevelsLabInfo[StaticInfo.Current_Level + 1].CountStars > 2) {
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Save_LastLevel_Lab < StaticInfo.Current_Level + 1) {
                            Mas_Level[i].GetComponent<Image>().sprite = Lab_Zamok;
                            Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                        } else {
                            Mas_Level[i].GetComponent<Image>().sprite = Lab_NoZamok;
                            Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(true);
                        }
                    } else {
                        int i = (CurrentIndex > 3) ? (CurrentIndex - 4) : (CurrentIndex);
                        Mas_Level[i].SetActive(false);
                    }


                    // Advanced only after the refill above, which reads the old value.
                    StaticInfo.Current_Level++;
                    NoControl = true;
                }
                break;
            
            case 1: //Обычная
                // Campaign type 1 repeats the lab logic, using Mas_LevelsInfo, Mas_NameLevel
                // titles, Save_LastLevel, CountLevel and the Zamok/NoZamok sprites.
                if ((Index < CurrentIndex && !(Index == 1 && CurrentIndex == 4)) || (Index == 4 && CurrentIndex == 1)) {
                    Scalar = 0;
                    Dir = false;
                    StartMove = true;
                    CurrentIndex--;
                    if (CurrentIndex < 1) {
                        CurrentIndex += 4;
                    }

                    if (StaticInfo.Current_Level > 2) {


                        int i = ((CurrentIndex - 2) < 0) ? (CurrentIndex - 2 + 4) : (CurrentIndex - 2);

                        Mas_Level[i].SetActive(true);
                        // Name entry Current_Level - 3 is the level that becomes the previous one
                        // after this step.
                        Mas_Level[i].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.Mas_NameLevel[StaticInfo.Current_Level - 3];

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 3].Prohod == 0) {
                            Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_NoComplete"] ;
                        } else {
                            Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_Complete"] + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 3].Prohod.ToString() ;
                        }

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 3].Money == 0) {
                            Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.RusEngText["Sel_NoInfo"] ;
                        } else {
                            Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 3].Money.ToString() + "/" + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 3].MaxMoney.ToString() ;
                        }

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 3].CountStars > 0) {
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 3].CountStars > 1) {
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level - 3].CountStars > 2) {
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Save_LastLevel < StaticInfo.Current_Level - 3) {
                            Mas_Level[i].GetComponent<Image>().sprite = Zamok;
                            Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                          
                        } else {
                            Mas_Level[i].GetComponent<Image>().sprite = NoZamok;
                            Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(true);
                        }
                    } else {
                        int i = ((CurrentIndex - 2) < 0) ? (CurrentIndex - 2 + 4) : (CurrentIndex - 2);
                        Mas_Level[i].SetActive(false);
                    }

                    StaticInfo.Current_Level--;
                    NoControl = true;
                }
                if ((Index > CurrentIndex && !(Index == 4 && CurrentIndex == 1)) || (Index == 1 && CurrentIndex == 4)) {
                    Scalar = 0;
                    Dir = true;
                    StartMove = true;
                    CurrentIndex++;
                    if (CurrentIndex > 4) {
                        CurrentIndex -= 4;
                    }

                    // Successor check against CountLevel: at Current_Level CountLevel - 1, the
                    // step lands on the last level and the incoming right card is hidden.
                    if (StaticInfo.Current_Level < StaticInfo.CountLevel - 1) {


                        int i = (CurrentIndex > 3) ? (CurrentIndex - 4) : (CurrentIndex);

                        Mas_Level[i].SetActive(true);
                        Mas_Level[i].transform.FindChild("TitleLevel").GetComponent<Text>().text = StaticInfo.Mas_NameLevel[StaticInfo.Current_Level + 1];


                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level + 1].Prohod == 0) {
                            Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_NoComplete"];
                        } else {
                            Mas_Level[i].transform.FindChild("Complete").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_Complete"] + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level + 1].Prohod.ToString();
                        }

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level + 1].Money == 0) {
                            Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] +'\n' +StaticInfo.RusEngText["Sel_NoInfo"];
                        } else {
                            Mas_Level[i].transform.FindChild("CountMoney").GetComponent<Text>().text = StaticInfo.RusEngText["Sel_SobMoney"] + '\n' + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level + 1].Money.ToString() + "/" + StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level + 1].MaxMoney.ToString();
                        }

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level + 1].CountStars > 0) {
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level + 1].CountStars > 1) {
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Mas_LevelsInfo[StaticInfo.Current_Level + 1].CountStars > 2) {
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(true);
                        } else {
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                        }

                        if (StaticInfo.Save_LastLevel < StaticInfo.Current_Level + 1) {
                            Mas_Level[i].GetComponent<Image>().sprite = Zamok;
                            Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star1").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star2").gameObject.SetActive(false);
                            Mas_Level[i].transform.FindChild("Star3").gameObject.SetActive(false);
                        } else {
                            Mas_Level[i].GetComponent<Image>().sprite = NoZamok;
                            Mas_Level[i].transform.FindChild("Complete").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("CountMoney").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("Button").gameObject.SetActive(true);
                            Mas_Level[i].transform.FindChild("Back_Stars").gameObject.SetActive(true);
                        }
                    } else {
                        int i = (CurrentIndex > 3) ? (CurrentIndex - 4) : (CurrentIndex);
                        Mas_Level[i].SetActive(false);
                    }


                    StaticInfo.Current_Level++;
                    NoControl = true;
                }
                break;

            default:
                break;
        }

       
    }

    /// <summary>
    /// Loads the gameplay scene, except for level 1 of campaign type 1, which loads the training
    /// scene instead.
    /// </summary>
    public void NextScene() {
        if (StaticInfo.Current_Level != 1 || StaticInfo.Type_Campany==0) {
            Application.LoadLevel("Game_Scene");
        } else {
            Application.LoadLevel("Game_Training");
        }
    }

    // Update is called once per frame
    void Update () {
        // Input is polled before the tween code below, so a swipe this frame starts its step and
        // gets its first tween frame at Scalar 0 in the same Update.
        InputControl();

        // The panel moves a fixed 4 units per frame, so its speed depends on frame rate; from x
        // 120 it takes 53 frames to reach -90 or below.
        if (ShowRecordPanel) {
            if (UI_Record.GetComponent<RectTransform>().anchoredPosition.x > -90) {
                UI_Record.GetComponent<RectTransform>().anchoredPosition = new Vector2(UI_Record.GetComponent<RectTransform>().anchoredPosition.x - 4, UI_Record.GetComponent<RectTransform>().anchoredPosition.y);
            }
        } else {
            if (UI_Record.GetComponent<RectTransform>().anchoredPosition.x < 120) {
                UI_Record.GetComponent<RectTransform>().anchoredPosition = new Vector2(UI_Record.GetComponent<RectTransform>().anchoredPosition.x + 4, UI_Record.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }

        // The timer keeps running below zero; only LoadUsersAndDisplay resets it.
        TimeHidePanelRecord-=Time.deltaTime;
        if (TimeHidePanelRecord < 0) {

            ShowRecordPanel = false;

        }
        // While the saved count is above the last drawn one, OldStars rises by 0.06 per frame
        // (about 17 frames per star) and the bar is redrawn with the fraction included. It can
        // stop slightly above a whole number, which is why Start truncates it.
        if (StaticInfo.GetCountStars(0) > OldStars) {
            
            

            OldStars =OldStars + 0.06f;
            int CountSt = (int)OldStars;
            Vector2 Answer = StaticInfo.GetIndexRank(CountSt);
            UI_LineXP.transform.FindChild("Stars").GetComponent<Text>().text = StaticInfo.RusEngText["More"] + (StaticInfo.CountToRank[(int)Answer.x] - (int)Answer.y).ToString();
            UI_LineXP.transform.FindChild("Rank").GetComponent<Text>().text = StaticInfo.RusEngText["Rank"] + StaticInfo.Mas_NameRank[(int)Answer.x];

            // (OldStars × 100 mod 100) / 100 is the fractional part. For example, with CountToRank
            // 50, progress 4 and OldStars 12.42, Scale is 8 × 4 + 8 × 0.42 = 35.36.
            float Scale = (400f / StaticInfo.CountToRank[(int)Answer.x]) * Answer.y + (400f / StaticInfo.CountToRank[(int)Answer.x]) * (((OldStars*100f %100f)/100f));
            if (Scale > 400) {
                Scale = 400;
            }
            if ((int)Answer.x == 9) {
                Scale = 400;
            }
            
            UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RectTransform>().sizeDelta = new Vector2(Scale, UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RectTransform>().sizeDelta.y);
            UI_LineXP.transform.FindChild("LineXPReal").GetComponent<RawImage>().uvRect = new Rect(0, 0, Scale / 400f, 1);
            UI_LineXP.transform.FindChild("PointXP").GetComponent<RectTransform>().anchoredPosition = new Vector2(Scale, UI_LineXP.transform.FindChild("PointXP").GetComponent<RectTransform>().anchoredPosition.y);
              
        }
        // Queued steps start only between tweens, one per tween. The queue stops at the campaign's
        // first or last level instead of stepping past it.
        if (!StartMove) {
            if (MultyMove > 0) {
                if (StaticInfo.Type_Campany == 1) {
                    if (StaticInfo.Current_Level < StaticInfo.CountLevel) {
                        TouchLevel(CurrentIndex + 1);
                        MultyMove--;
                    } else {
                        MultyMove = 0;
                    }
                }
                if (StaticInfo.Type_Campany == 0) {
                    if (StaticInfo.Current_Level < StaticInfo.CountLevel_Lab) {
                        TouchLevel(CurrentIndex + 1);
                        MultyMove--;
                    } else {
                        MultyMove = 0;
                    }
                }
            }
            // Backward steps share one bound for both campaigns: level 1.
            if (MultyMove < 0) {
                if (StaticInfo.Current_Level > 1) {
                    TouchLevel(CurrentIndex - 1);
                    MultyMove++;
                } else {
                    MultyMove = 0;
                }
            }
        }


        // Mas lists the four cards in screen order for this step, far left first, based on the
        // CurrentIndex that TouchLevel already changed. Each card is interpolated between slot
        // poses at x -700, -278, 0, 278 and 700.
        if (StartMove) {
            if (!Dir) {
                // Backward step: each card slides one slot to the right, so the card entering from
                // -700 is the one TouchLevel refilled.
                List<GameObject> Mas = new List<GameObject>();
                switch (CurrentIndex) {
                    case 1:
                        Mas.Add(Mas_Level[3]);
                        Mas.Add(Mas_Level[0]);
                        Mas.Add(Mas_Level[1]);
                        Mas.Add(Mas_Level[2]);
                        break;
                    case 2:
                        Mas.Add(Mas_Level[0]);
                        Mas.Add(Mas_Level[1]);
                        Mas.Add(Mas_Level[2]);
                        Mas.Add(Mas_Level[3]);
                        break;
                    case 3:
                        Mas.Add(Mas_Level[1]);
                        Mas.Add(Mas_Level[2]);
                        Mas.Add(Mas_Level[3]);
                        Mas.Add(Mas_Level[0]);
                        break;
                    case 4:
                        Mas.Add(Mas_Level[2]);
                        Mas.Add(Mas_Level[3]);
                        Mas.Add(Mas_Level[0]);
                        Mas.Add(Mas_Level[1]);
                        break;
                }

                
                // The clamp comes before the pose writes, so the last frame draws exactly Scalar 1
                // and only then ends the step and frees input. The increment at the bottom is
                // discarded when the next TouchLevel resets Scalar.
                if (Scalar > 1) {
                    Scalar = 1;
                    StartMove = false;
                    NoControl = false;
                }

                // Enters from off screen on the left, turning from 270 to 330 degrees about y at
                // the small side scale.
                Mas[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-700,-27,0) + (new Vector3(-278, -27, 0) - new Vector3(-700, -27, 0)) * Scalar;
                Mas[0].GetComponent<RectTransform>().localRotation =Quaternion.Euler(0, 270+60*Scalar, 0);
                Mas[0].GetComponent<RectTransform>().localScale = (new Vector3(0.4f, 0.4f,1));
                Mas[0].transform.FindChild("Button").GetComponent<Button>().interactable = false;

                // Left card moves to the centre, growing from 0.4 to 0.8 and turning face-on; its
                // Button is the only one made interactable.
                Mas[1].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-278, -27, 0) + (new Vector3(0, -48, 0) - new Vector3(-278, -27, 0)) * Scalar;
                Mas[1].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 330+30 * Scalar, 0);
                Mas[1].GetComponent<RectTransform>().localScale = (new Vector3(0.4f+0.4f* Scalar, 0.4f + 0.4f * Scalar, 1));
                Mas[1].transform.FindChild("Button").GetComponent<Button>().interactable = true;

                // Centre card moves to the right slot, shrinking back to 0.4 and turning to 390
                // degrees, the same as 30.
                Mas[2].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -48, 0) + (new Vector3(278, -27, 0) - new Vector3(0, -48, 0)) * Scalar;
                Mas[2].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 360 + 30 * Scalar, 0);
                Mas[2].GetComponent<RectTransform>().localScale = (new Vector3(0.8f-0.4f * Scalar, 0.8f - 0.4f * Scalar, 1));
                Mas[2].transform.FindChild("Button").GetComponent<Button>().interactable = false;

                // Right card leaves to x 700, turning to 450 degrees, edge-on like 90.
                Mas[3].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(278, -27, 0) + (new Vector3(700, -27, 0) - new Vector3(278, -27, 0)) * Scalar;
                Mas[3].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 390 + 60 * Scalar, 0);
                Mas[3].GetComponent<RectTransform>().localScale = (new Vector3(0.4f, 0.4f, 1));
                Mas[3].transform.FindChild("Button").GetComponent<Button>().interactable = false;


                // Seven units of progress per second, so a step takes about 1/7 second of scaled
                // time, roughly nine frames at 60 fps.
                Scalar += Time.deltaTime*7;
            } else {
                // Forward step: the mirror of the backward one, with cards sliding one slot to the
                // left and the refilled card entering from x 700.
                List<GameObject> Mas = new List<GameObject>();
                switch (CurrentIndex) {
                    case 1:
                        Mas.Add(Mas_Level[2]);
                        Mas.Add(Mas_Level[3]);
                        Mas.Add(Mas_Level[0]);
                        Mas.Add(Mas_Level[1]);
                        break;
                    case 2:
                        Mas.Add(Mas_Level[3]);
                        Mas.Add(Mas_Level[0]);
                        Mas.Add(Mas_Level[1]);
                        Mas.Add(Mas_Level[2]);
                        break;
                    case 3:
                        Mas.Add(Mas_Level[0]);
                        Mas.Add(Mas_Level[1]);
                        Mas.Add(Mas_Level[2]);
                        Mas.Add(Mas_Level[3]);
                        break;
                    case 4:
                        Mas.Add(Mas_Level[1]);
                        Mas.Add(Mas_Level[2]);
                        Mas.Add(Mas_Level[3]);
                        Mas.Add(Mas_Level[0]);
                        break;
                }

                
                if (Scalar > 1) {
                    Scalar = 1;
                    StartMove = false;
                    NoControl = false;
                }

                // Enters from the right, turning from 90 to 30 degrees.
                Mas[3].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(700, -27, 0) + (new Vector3(278, -27, 0) - new Vector3(700, -27, 0)) * Scalar;
                Mas[3].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 90 - 60 * Scalar, 0);
                Mas[3].GetComponent<RectTransform>().localScale = (new Vector3(0.4f, 0.4f, 1));
                Mas[3].transform.FindChild("Button").GetComponent<Button>().interactable = false;

                Mas[2].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(278, -27, 0) + (new Vector3(0, -48, 0) - new Vector3(278, -27, 0)) * Scalar;
                // Right card moves to the centre; again, its Button is the only interactable one.
                Mas[2].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 30 - 30 * Scalar, 0);
                Mas[2].GetComponent<RectTransform>().localScale = (new Vector3(0.4f + 0.4f * Scalar, 0.4f + 0.4f * Scalar, 1));
                Mas[2].transform.FindChild("Button").GetComponent<Button>().interactable = true;

                // Centre card moves to the left slot, shrinking and turning to 330 degrees.
                Mas[1].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -48, 0) + (new Vector3(-278, -27, 0) - new Vector3(0, -48, 0)) * Scalar;
                Mas[1].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 360 - 30 * Scalar, 0);
                Mas[1].GetComponent<RectTransform>().localScale = (new Vector3(0.8f - 0.4f * Scalar, 0.8f - 0.4f * Scalar, 1));
                Mas[1].transform.FindChild("Button").GetComponent<Button>().interactable = false;

                // Left card leaves to x -700, ending at 270 degrees.
                Mas[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-278, -27, 0) + (new Vector3(-700, -27, 0) - new Vector3(-278, -27, 0)) * Scalar;
                Mas[0].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 330 - 60 * Scalar, 0);
                Mas[0].GetComponent<RectTransform>().localScale = (new Vector3(0.4f, 0.4f, 1));
                Mas[0].transform.FindChild("Button").GetComponent<Button>().interactable = false;



                Scalar += Time.deltaTime * 7;
            }
        }
       

    }
}
