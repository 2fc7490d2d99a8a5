/*
 * Connects to the Android activity taken from UnityPlayer.currentActivity and keeps its object
 * across scene loads. GameStart, GameFinish, Quit and PlayAd call Java methods of the same names.
 * PlayAd keeps a callback that OnAdPlayed runs. Back or Escape calls Quit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AndroidInterface : SingletonMonoBehaviour<AndroidInterface>
{
    AndroidJavaClass jc;

    AndroidJavaObject jo;

    Action onAdPlayed;
    
    /// <summary>
    /// Set once in Awake from the native boolean, and false until then.
    /// </summary>
    public static bool contactUsControl = false;

    protected override void Awake()
    {
        base.Awake();

        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        DontDestroyOnLoad(gameObject);

        // Must come after the activity lookup, since it calls into jo.
        ContactUsControl();

        LoadAd();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }
    }

    public void LoadAd()
    {

    }

    public void GameStart()
    {
        jo.Call("GameStart");
    }

    public void GameFinish()
    {
        jo.Call("GameFinish");
    }

    public void Quit()
    {
        jo.Call("Quit");
    }

    public void PlayBanner()
    {
    }

    public void PlayNative()
    {
    }

    public void PlayAd(Action onAdPlayed)
    {
        this.onAdPlayed = onAdPlayed;

        jo.Call("PlayAd");
    }

    public void OnAdPlayed()
    {
        onAdPlayed();
    }

    public void ContactUsControl()
    {
        contactUsControl = jo.Call<bool>("ContactUsControl");
    }
}
