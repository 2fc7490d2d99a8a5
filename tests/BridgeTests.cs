/*
 * Each test builds a Play from host script lines (wait seconds, send a message, press a key, load
 * a scene, drag or release a control). It then checks the printed lines, where each activity call
 * shows as "activity: Name(args)", or live objects and CnInputManager axes. Timing tests bracket
 * each new PlayBanner line between two waits, so their numbers are ranges. Static state such as
 * AdManager.Instance, AndroidInterface.contactUsControl and Made.count is read across calls.
 */
using CnControls;
using UnityEngine;
using Xunit;

// The ad and activity bridge, and the library pieces (singletons, CN Controls).
public class BridgeTests
{
    const string Banner = "activity: PlayBanner()";

    [Fact]
    public void BannerStartsAfterGetChannelAndRepeatsUntilPlayed()
    {
        // The first banner comes 3.0 to 3.2 s after GetChannel 0 and another within 15 s; after
        // OnBannerPlayed none comes for 40 s, and after OnBannerClosed the next takes 14.8 to 15.1
        // s.
        Play p = new Play("wait 1.2", "send AdManager GetChannel 0", "wait 3");
        Assert.Equal(0, p.Count(Banner));
        p.Do("wait 0.2");
        Assert.Equal(1, p.Count(Banner));
        p.Do("wait 15");
        Assert.Equal(2, p.Count(Banner));
        p.Do("send AdManager OnBannerPlayed", "wait 40");
        Assert.Equal(2, p.Count(Banner));
        p.Do("send AdManager OnBannerClosed", "wait 14.8");
        Assert.Equal(2, p.Count(Banner));
        p.Do("wait 0.3");
        Assert.Equal(3, p.Count(Banner));
    }

    [Fact]
    public void MiRepeatsEvery31Seconds()
    {
        // The second banner arrives 34.0 to 34.3 s after GetChannel 1, some 31 s after the first.
        Play p = new Play("wait 1.2", "send AdManager GetChannel 1", "wait 3.2", "wait 30.8");
        Assert.Equal(1, p.Count(Banner));
        p.Do("wait 0.3");
        Assert.Equal(2, p.Count(Banner));
    }

    [Fact]
    public void MetaWaitsAMinuteAfterACloseAndGivesUpAfterFiveCloses()
    {
        // After a close the next banner takes 59.8 to 60.1 s; four more play and close pairs make
        // five closes, and 61 s then bring none.
        Play p = new Play("wait 1.2", "send AdManager GetChannel 2", "wait 3.2", "send AdManager OnBannerPlayed", "send AdManager OnBannerClosed", "wait 59.8");
        Assert.Equal(1, p.Count(Banner));
        p.Do("wait 0.3");
        Assert.Equal(2, p.Count(Banner));
        for (int i = 0; i < 4; i++) p.Do("send AdManager OnBannerPlayed", "send AdManager OnBannerClosed");
        p.Do("wait 61");
        Assert.Equal(2, p.Count(Banner));
    }

    [Fact]
    public void NativeAndFullScreenAdsFollowTheChannel()
    {
        Play p = new Play("wait 1.2");
        string native = "", fullScreen = "";
        // Clearing Lines makes each count 0 or 1, one digit per channel: native ads play on
        // channels 1, 3, 4 and 5, full screen videos on 2 and 6.
        for (int channel = 0; channel <= 6; channel++)
        {
            p.Lines.Clear();
            p.Do("send AdManager GetChannel " + channel, "send AdManager PlayNative", "send AdManager PlayFullScreenVideo");
            native += p.Count("activity: PlayNative1()");
            fullScreen += p.Count("activity: PlayFullScreenVideo()");
        }
        Assert.Equal("0101110", native);
        Assert.Equal("0010001", fullScreen);
    }

    [Fact]
    public void RewardVideoRunsItsCallbackWhenPlayed()
    {
        Play p = new Play("wait 1.2");
        bool paid = false;
        // The callback is held until OnRewardVideoPlayed, and the activity is told true for a
        // rewarded play.
        AdManager.Get().PlayRewardVideo(() => paid = true);
        Assert.True(p.Printed("activity: PlayRewardVideo(true)"));
        Assert.False(paid);
        p.Do("send AdManager OnRewardVideoPlayed");
        Assert.True(paid);
    }

    [Fact]
    public void OppoPlaysEveryThirdPlainRewardVideoWithoutReward()
    {
        Play p = new Play("wait 1.2", "send AdManager GetChannel 3");
        // Six plain requests on channel 3 give two unrewarded plays; three on channel 4 give none.
        for (int i = 0; i < 6; i++) p.Do("send AdManager PlayRewardVideo");
        Assert.Equal(2, p.Count("activity: PlayRewardVideo(false)"));
        p.Do("send AdManager GetChannel 4", "send AdManager PlayRewardVideo", "send AdManager PlayRewardVideo", "send AdManager PlayRewardVideo");
        Assert.Equal(2, p.Count("activity: PlayRewardVideo(false)"));
    }

    [Fact]
    public void MoreGamesAndBackKeyReachTheActivity()
    {
        Play p = new Play("wait 1.2", "send AdManager MoreGames");
        Assert.Equal(1, p.Count("activity: MoreGames()"));
        // Each back key press, Escape or Backspace, prints Quit() twice.
        p.Do("key Escape");
        Assert.Equal(2, p.Count("activity: Quit()"));
        p.Do("key Backspace");
        Assert.Equal(4, p.Count("activity: Quit()"));
    }

    [Fact]
    public void AndroidInterfaceAsksContactUsAndPassesCallsOn()
    {
        Play p = new Play(true, "wait 1.2");
        Assert.True(p.Printed("activity: ContactUsControl()"));
        Assert.True(AndroidInterface.contactUsControl);
        p.Do("send AndroidInterface GameStart", "send AndroidInterface GameFinish", "send AndroidInterface PlayAd");
        Assert.Equal(new[] { "activity: GameStart()", "activity: GameFinish()", "activity: PlayAd()" }, p.Lines.GetRange(p.Lines.Count - 3, 3));
        p.Do("send AndroidInterface OnAdPlayed");
        Assert.True(p.Printed("log: PlayAd callback"));
        // A fresh Play without true prints no error and leaves contactUsControl false, so the flag
        // is not carried over.
        Assert.False(new Play("wait 0.1").Printed("error"));
        Assert.False(AndroidInterface.contactUsControl);
    }

    /// <summary>
    /// Counts constructions, so the test sees Get build one instance on first use.
    /// </summary>
    class Made { public static int count; public Made() { count++; } }

    [Fact]
    public void SingletonMakesOneInstanceLazily()
    {
        Assert.Equal(0, Made.count);
        Made first = Singleton<Made>.Get();
        Assert.Same(first, Singleton<Made>.Get());
        Assert.Equal(1, Made.count);
    }

    [Fact]
    public void SingletonMonoBehaviourFollowsTheLastAwakeAndClearsOnDestroy()
    {
        Play p = new Play("wait 1.2");
        AdManager kept = GameObject.Find("AdManager").GetComponent<AdManager>();
        Assert.Same(kept, AdManager.Get());
        // A second AdManager takes over Instance on Awake; after the static Destroy and a frame
        // its object is gone and Get returns the scene's one again.
        AdManager second = new GameObject("second").AddComponent<AdManager>();
        Assert.Same(second, AdManager.Instance);
        AdManager.Destroy();
        p.Do("wait 0.1");
        Assert.Null(GameObject.Find("second"));
        Assert.Same(kept, AdManager.Get());
    }

    [Fact]
    public void JoystickMovesTheThirdPersonControllerRelativeToTheCamera()
    {
        // A 100 px drag right for 1 s leaves the Player near x 1 and y -10; the Dpad's Up then
        // moves it about 1 along z.
        Play p = new Play("wait 1.2", "load Controls", "drag Joystick 100 0", "wait 1");
        Vector3 pos = GameObject.Find("Player").transform.position;
        Assert.InRange(pos.x, 0.9f, 1.1f);
        Assert.InRange(pos.y, -10.5f, -9.5f);
        p.Do("release Joystick", "drag Dpad/Up 0 0", "wait 1");
        Assert.InRange(GameObject.Find("Player").transform.position.z, 0.9f, 1.1f);
    }

    [Fact]
    public void SensitiveJoystickRemapsThroughItsCurveKeepingTheSign()
    {
        Play p = new Play("wait 1.2", "load Controls");
        // Flat at (0, 0) with slope 2 at (1, 1), the curve gives 0.25 at 0.5 and 1 at 1, so the
        // asserted -0.25 and 1 fit raw axes of -0.5 and 1 with the sign restored.
        GameObject.Find("Joystick").GetComponent<SensitiveJoystick>().SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 2));
        p.Do("drag Joystick -25 50");
        Assert.Equal(-0.25f, CnInputManager.GetAxis("Horizontal"), 3);
        Assert.Equal(1f, CnInputManager.GetAxis("Vertical"), 3);
        p.Do("release Joystick");
        Assert.Equal(0f, CnInputManager.GetAxis("Horizontal"));
    }

    [Fact]
    public void DpadPressesTheAxisUnderThePointerUntilReleased()
    {
        Play p = new Play("wait 1.2", "load Controls", "drag Dpad/Left 0 0");
        Assert.Equal(-1f, CnInputManager.GetAxis("Horizontal"));
        Assert.Equal(0f, CnInputManager.GetAxis("Vertical"));
        p.Do("release Dpad/Left");
        Assert.Equal(0f, CnInputManager.GetAxis("Horizontal"));
    }
}
