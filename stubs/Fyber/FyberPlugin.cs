// Stand-in for the FyberPlugin ads SDK: a rewarded video is always available and, once shown, ends OK with "CLOSE_FINISHED" on a later frame.
using System;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { REWARDED_VIDEO }
    public enum AdStatus { OK }

    public static class FyberCallback
    {
        public static event Action<Ad> AdAvailable;
        public static event Action<AdResult> AdFinished;

        // Runs a on the engine's AfterUpdate at least one frame later.
        // Runs an action that many frames later (also used by the billing stand-in).
        internal static void Later(int hops, Action a)
        {
            Action h = null;
            h = () => { Engine.AfterUpdate -= h; if (hops > 1) Later(hops - 1, a); else try { a(); } catch (Exception e) { Debug.LogException(e); } };
            Engine.AfterUpdate += h;
        }

        internal static void Available(Ad ad) { if (AdAvailable != null) AdAvailable(ad); }
        internal static void Finished(AdResult r) { if (AdFinished != null) AdFinished(r); }
    }

    public class Ad
    {
        public AdFormat AdFormat { get; private set; }
        internal Ad(AdFormat format) { AdFormat = format; }

        // Shows the ad, watched to the end: AdFinished (OK, "CLOSE_FINISHED") on a later frame.
        public void Start() { FyberCallback.Later(2, () => FyberCallback.Finished(new AdResult(AdFormat, AdStatus.OK, "CLOSE_FINISHED"))); }
    }

    public class AdResult
    {
        public AdFormat AdFormat { get; private set; }
        public AdStatus Status { get; private set; }
        public string Message { get; private set; }
        internal AdResult(AdFormat format, AdStatus status, string message) { AdFormat = format; Status = status; Message = message; }
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }

        // Answers on a later frame through FyberCallback.AdAvailable.
        public void Request() { FyberCallback.Later(2, () => FyberCallback.Available(new Ad(AdFormat.REWARDED_VIDEO))); }
    }

    public class Fyber
    {
        public static Fyber With(string appId) { return new Fyber(); }
        public Fyber WithSecurityToken(string securityToken) { return this; }
        public void Start() { }
    }

    public static class IntegrationAnalyzer
    {
        public static void ShowTestSuite() { Debug.Log("Fyber stand-in: integration test suite"); }
    }
}

// src/ names this namespace only in a `using` line.
namespace Fyber
{
    public static class FairBid { }
}
