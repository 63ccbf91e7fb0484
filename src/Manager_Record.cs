/*
 * Shows a leaderboard of the top scores, first through the platform's own leaderboard UI and then
 * as two text columns on the Text_Record object. Start sets the localized title, fetches scores,
 * then fetches player profiles and fills the columns once both asynchronous callbacks return.
 * LoadUsersAndDisplay does the same from an ILeaderboard and adds dates. The back button or Escape
 * leaves for a scene chosen by StaticInfo.Old_Screen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;



public class Manager_Record : MonoBehaviour {


	public GameObject Text_Record;
	public int C = -1;
	/// <summary>
	/// Stays -1 until LoadUsersAndDisplay's profile callback sets it to the number of profiles
	/// returned.
	/// </summary>
	public int CountUsers = -1;
	public int C2 = -1;
	void Start () {
		Social.ShowLeaderboardUI();
		Text_Record.transform.FindChild("Title_Record").GetComponent<Text>().text = StaticInfo.RusEngText ["Title_Records"];
		PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI(GPGSIds.leaderboard_top_star_collectors);

		// Scores load only when the player is signed in; otherwise the Text and Text2 children
		// keep what they already held.
		if (PlayGamesPlatform.Instance.IsAuthenticated ()) {
			
			// Asks for up to 10 all-time public scores centered on the player's own rank; the
			// callback runs later, after Start has returned.
			PlayGamesPlatform.Instance.LoadScores(
				GPGSIds.leaderboard_top_star_collectors,
				GooglePlayGames.BasicApi.LeaderboardStart.PlayerCentered,
				10,
				GooglePlayGames.BasicApi.LeaderboardCollection.Public,
				GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime,
				data => {
					
					List<string> UsersId=new List<string>();
					for (int i = 0; i < data.Scores.Length; i++) {
						UsersId.Add(data.Scores[i].userID);
					}
					Social.LoadUsers(UsersId.ToArray (), (users) =>{
						// Each score appends one line to both s1 and s2, so names in Text and
						// values in Text2 line up row by row, e.g. "3. name" beside its value.
						string s1=string.Empty;
						string s2=string.Empty;
						for (int i = 0; i < data.Scores.Length; i++) {
							// Profiles are matched by ID, as LoadUsers may return fewer of them or
							// in another order; a score with no profile shows no name.
							IUserProfile user = users.FirstOrDefault(u => u.id == data.Scores[i].userID);
							s1=s1+data.Scores[i].rank+". "+(user != null ? user.userName : "")+"\n";
							s2=s2+data.Scores[i].value+"\n";
						}
						Text_Record.transform.FindChild("Text").GetComponent<Text>().text=s1;
						Text_Record.transform.FindChild("Text2").GetComponent<Text>().text=s2;
					});
				});
		}
		
	
	}
	public void butBack() {
		
		// Old_Screen 0 returns to Select_Campany, and 1 to 3 return to Select_Scene; any other
		// value loads nothing.
		switch(StaticInfo.Old_Screen) {
		case 0: {
			Application.LoadLevel ("Select_Campany");
			break;
		}
		case 1: {
			Application.LoadLevel ("Select_Scene");
			break;
		}
		case 2: {
			Application.LoadLevel("Select_Scene");
			break;
		}
		case 3: {
			Application.LoadLevel("Select_Scene");
			break;
		}
		}
		
	}
	void Update () {
		// Escape, which is also the Android back key, acts like the back button.
		if (Input.GetKeyDown (KeyCode.Escape)) butBack ();
	}
	
	internal void LoadUsersAndDisplay(ILeaderboard lb)
	{
		List<string> userIds = new List<string>();
		for(int i=0;i<lb.scores.Length;i++)
		{
			userIds.Add(lb.scores[i].userID);
		}
		Social.LoadUsers(userIds.ToArray(), (users) => 
		                 {
			CountUsers=users.Length;
			string s1=string.Empty;
			string s2=string.Empty;
			for(int i=0;i<lb.scores.Length;i++)
			{
				IUserProfile user = users.FirstOrDefault(u => u.id == lb.scores[i].userID);
				// Same layout as in Start, with each score's short date added after the name.
				s1=s1+lb.scores[i].rank+". "+(user != null ? user.userName : "")+" "+lb.scores[i].date.ToShortDateString()+"\n";
				s2=s2+lb.scores[i].value+"\n";
				
			}
			
			Text_Record.transform.FindChild("Text").GetComponent<Text>().text=s1;
			Text_Record.transform.FindChild("Text2").GetComponent<Text>().text=s2;}
		                 
		                 );
		                 
		                 
		
	}
}
