/*
 * Declares the delegate shape for reporting double progress toward an id, with a bool passed to a
 * callback.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using System;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
	internal delegate void ReportProgress (string id, double progress, Action<bool> callback);
}
