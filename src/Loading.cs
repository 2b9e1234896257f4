/*
 * Shows an animated "LOADING" label while build scene index 1 loads in the background, and holds
 * back the scene switch until a fixed wait has passed. Once the wait ends, it tries to show a
 * full-screen ad and then lets the new scene activate. Each ad call sits in an empty catch, so an
 * ad failure never stops the load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Observer;

public class Loading : MonoBehaviour {
    [SerializeField] private Text LoadText;
    private float time = 5;
    private float timeWait = 0.5f;

    void Awake()
    {
        try
        {
            MyAdvertisement.HideBanner();
        }
        catch { }
    }
    // Use this for initialization
    void Start () {
        StartCoroutine(StartGame());
        
    }

   private  IEnumerator StartGame()
    {
        // Make sure not to change scenes instantly
        AsyncOperation async = SceneManager.LoadSceneAsync(1);
        // Loading continues in the background, but the new scene cannot replace this one until
        // activation is allowed again at the end.
        async.allowSceneActivation = false;
        float timeRun = 0;

        // Each pass adds 4 × 0.5 = 2 seconds. With time = 5, timeRun goes 0 → 2 → 4 → 6, so the
        // loop runs three passes and waits about 6 seconds.
        while (timeRun < time)
        {
            yield return new WaitForSeconds(timeWait);
            timeRun += timeWait;
            LoadText.text = "LOADING ";
            yield return new WaitForSeconds(timeWait);
            timeRun += timeWait;
            LoadText.text = "LOADING .";
            yield return new WaitForSeconds(timeWait);
            timeRun += timeWait;
            LoadText.text = "LOADING . .";
            yield return new WaitForSeconds(timeWait);
            timeRun += timeWait;
            LoadText.text = "LOADING . . .";
        }

        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch { }

        // From here the finished load is allowed to complete and switch scenes.
        async.allowSceneActivation = true;
    }

    
}
