/*
 * Connects the game to ad and quit methods on the Android activity taken from
 * UnityPlayer.currentActivity, and re-requests banners on a timer. GetChannel receives a numeric
 * channel string, sets CurrentChannel and starts InitAd. InitAd shows the first banner and arms
 * the timer that Update checks each frame. OnBannerPlayed stops that timer and OnBannerClosed
 * restarts it. PlayRewardVideo(Action) stores a callback that OnRewardVideoPlayed later runs. Back
 * or Escape quits through the activity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdManager : SingletonMonoBehaviour<AdManager>
{
    AndroidJavaClass jc;

    AndroidJavaObject jo;

    Action onAdPlayed;

    bool switchBannerStart;

    float switchBannerTimer;

    /// <summary>
    /// Seconds between banner requests. InitAd sets it by channel, and OnBannerClosed raises it to
    /// 60 for ChannelType_Meta.
    /// </summary>
    float switchBannerTime = 15;

    bool bannerIsOpened;

    public ChannelType CurrentChannel = ChannelType.ChannelType_Nothing;

    /// <summary>
    /// Only ChannelType_Meta closes are counted, and once the count reaches 5, PlayBanner stops
    /// requesting banners.
    /// </summary>
    int bannerCloseTimes;

    /// <summary>
    /// Counts calls of the parameterless PlayRewardVideo on ChannelType_Oppo; each third call
    /// resets it to 0 and requests a video.
    /// </summary>
    int rewardVideoPlayTimes;

    protected override void Awake()
    {
        base.Awake();

        DontDestroyOnLoad(gameObject);

        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Start()
    {
        
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }

        if(switchBannerStart)
        {
            // The timer holds the time of the last request, so with the default 15 s a banner
            // requested at t=100 is requested again at t=115, unless OnBannerPlayed has cleared
            // switchBannerStart.
            if(Time.time - switchBannerTimer >= switchBannerTime)
            {
                switchBannerTimer = Time.time;

                PlayBanner();
            }
        }
    }

    public IEnumerator InitAd()
    {
        // Together the two waits delay the first banner by 3.1 s after the channel arrives.
        yield return new WaitForSeconds(0.1f);

        yield return new WaitForSeconds(3);

        PlayBanner();

        switchBannerStart = true;

        switchBannerTimer = Time.time;

        switchBannerTime = CurrentChannel == ChannelType.ChannelType_Mi ? 31 : 15;
    }

    public void GetChannel(string channel)
    {
        // The integer is cast straight to ChannelType, so it must match the enum's underlying
        // values; a non-numeric string throws FormatException.
        CurrentChannel = (ChannelType)int.Parse(channel);

        StartCoroutine(InitAd());
    }

    public void Quit()
    {
        jo.Call("Quit");
    }

    public void PlayBanner()
    {
        // No request is made while a banner is open or after five Meta closes.
        if(!bannerIsOpened)
        {
            if(bannerCloseTimes < 5)
            {
                jo.Call("PlayBanner");
            }
        }
    }

    public void OnBannerPlayed()
    {
        switchBannerStart = false;

        bannerIsOpened = true;
    }

    public void OnBannerClosed()
    {
        bannerIsOpened = false;

        // For ChannelType_Meta each close counts toward the five-close limit, and the next request
        // waits 60 s instead of the usual period.
        if(CurrentChannel == ChannelType.ChannelType_Meta)
        {
            bannerCloseTimes++;

            switchBannerStart = true;

            switchBannerTimer = Time.time;

            switchBannerTime = 60;
        }
        else
        {
            switchBannerStart = true;

            switchBannerTimer = Time.time;

            bannerIsOpened = false;
        }
    }

    public void PlayNative()
    {
        if(CurrentChannel == ChannelType.ChannelType_Oppo || CurrentChannel == ChannelType.ChannelType_Vivo || CurrentChannel == ChannelType.ChannelType_HuaWei || CurrentChannel == ChannelType.ChannelType_Mi)
        {
            jo.Call("PlayNative1");
        }
    }

    public void PlayRewardVideo(Action onAdPlayed)
    {
        this.onAdPlayed = onAdPlayed;

        jo.Call("PlayRewardVideo", true);
    }

    public void PlayRewardVideo()
    {
        Debug.Log(1);

        if (CurrentChannel == ChannelType.ChannelType_Oppo)
        {
            rewardVideoPlayTimes++;
            if (rewardVideoPlayTimes == 3)
            {
                rewardVideoPlayTimes = 0;

                // Drops any callback saved by the other overload, and this video is requested with
                // false instead of true.
                onAdPlayed = null;

                jo.Call("PlayRewardVideo", false);
            }
        }
    }

    public void OnRewardVideoPlayed()
    {
        onAdPlayed();
    }

    public void PlayFullScreenVideo()
    {
        if(CurrentChannel == ChannelType.ChannelType_Meta || CurrentChannel == ChannelType.ChannelType_Pangle)
        {
            jo.Call("PlayFullScreenVideo");
        }
    }

    public void MoreGames()
    {
        jo.Call("MoreGames");
    }
}
