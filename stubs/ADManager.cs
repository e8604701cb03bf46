// Stand-in for the ad service: no ad network here. An interstitial is only counted (and pauses the
// game when asked to), a toast is printed, and a rewarded video is never completed unless a test's
// own call sets completeNextVideo first.
using System;
using UnityEngine;

public class ADManager
{
    public static ADManager _instance = new ADManager();

    public int interstitials;
    public bool completeNextVideo;

    public void ShowInsertOfPause(float delay, bool pause)
    {
        interstitials++;
        if (pause)
            Time.timeScale = 0;
    }

    public void androidToast(string text)
    {
        Debug.Log("Toast: " + text);
    }

    public void showVideo(Action onRewarded, Action onFailed)
    {
        bool completed = completeNextVideo;
        completeNextVideo = false;
        if (completed)
            onRewarded();
        else if (onFailed != null)
            onFailed();
    }
}
