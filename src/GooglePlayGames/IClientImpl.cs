/*
 * Declares the platform hooks the Play Games client relies on: building a platform configuration
 * and a token client, fetching player stats through a status-and-stats callback, and setting popup
 * gravity on an API client pointer. TokenClient exposes setters for the credentials and options to
 * request, accessors for the results, and FetchTokens, which reports an int to its callback.
 */
using GooglePlayGames.BasicApi;
using Com.Google.Android.Gms.Games.Stats;
using GooglePlayGames.OurUtils;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using System;
using UnityEngine;



namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		PlatformConfiguration CreatePlatformConfiguration (PlayGamesClientConfiguration clientConfig);
		TokenClient CreateTokenClient (bool reset);
		void GetPlayerStats (IntPtr apiClientPtr , Action<CommonStatusCodes, PlayerStats> callback);

		void SetGravityForPopups (IntPtr apiClient,
			Gravity gravity);
	}

	internal interface TokenClient
	{
		string GetEmail ();
		string GetAuthCode ();
		string GetIdToken ();
		void Signout ();
		void SetRequestAuthCode (bool flag, bool forceRefresh);
		void SetRequestEmail (bool flag);
		void SetRequestIdToken (bool flag);
		void SetWebClientId (string webClientId);
		void SetAccountName (String accountName);
		void AddOauthScopes (String[] scopes);

		void SetHidePopups (bool flag);
		bool NeedsToRun ();
		void FetchTokens (Action<int> callback);
	}
}
