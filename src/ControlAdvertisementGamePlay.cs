/*
 * Drives the in-game rewarded-video gift. A gift button effect appears at start when
 * AdvertisementManager reports views left today and a loaded video. Pressing the gift either opens
 * a question dialog that pauses time or shows a two-second notification saying why it cannot.
 * Confirming resumes time and plays the video. ShowReward then pauses for a congratulation, and
 * ButtonConfirmReward grants coins through an event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Observer;
using UnityEngine.UI;

public class ControlAdvertisementGamePlay : MonoBehaviour
{

    public static ControlAdvertisementGamePlay instance = null;

    IEnumerator RunNotificaton;
    bool checkNotification;

    [SerializeField] Text QuestionText;
    [SerializeField] Text CongratulateText;
    [SerializeField] Text NotificationText;

    [SerializeField] GameObject EffectGiftButton;
    [SerializeField] GameObject DlogQuestion;
    [SerializeField] GameObject DlogCongratulate;
    [SerializeField] GameObject Notification;


    void Start()
    {
        // Keeps the first instance in the static field; a later duplicate destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // The gift effect shows only when views remain today and the video is already loaded.
        if (AdvertisementManager.instance.numberWatchDay > 0)
        {
            if (AdvertisementManager.instance.rewardBasedVideoAd.IsLoaded())
            {
                ShowEffectGift();
            }
        }
    }

    public void ShowEffectGift()
    {
        EffectGiftButton.SetActive(true);
    }

    public void HideEffectGift()
    {
        EffectGiftButton.SetActive(false);
    }
    public void ButtonGift()
    {
        if (AdvertisementManager.instance.numberWatchDay > 0)
        { 
            if (AdvertisementManager.instance.rewardBasedVideoAd.IsLoaded())
            {
                DlogQuestion.SetActive(true);
                // A zero time scale pauses gameplay while the question is open; ButtonYes or
                // ButtonNo restores it.
                Time.timeScale = 0f;
            }
            else
            {
                string str = "YOU NEED CHECK INTERNET CONNECTION";
                RegisterNotification(str);
            }
        }
        else
        {
            string str = "YOU HAVE FINISHED VIEWING THE DAY";
            RegisterNotification(str);
        }
    }
    void RegisterNotification(string str)
    {
        NotificationText.text = str;
        // If a notification is already counting down, its coroutine is stopped and a fresh one
        // started, so the new message gets a full two seconds.
        if (checkNotification == false)
        {
            RunNotificaton = ShowNotification();
            StartCoroutine(RunNotificaton);
        }
        else
        {
            StopCoroutine(RunNotificaton);
            checkNotification = false;
            Notification.SetActive(false);

            RunNotificaton = ShowNotification();
            StartCoroutine(RunNotificaton);
        }
    }
    IEnumerator ShowNotification()
    {
        checkNotification = true;
        Notification.SetActive(true);
        yield return new WaitForSeconds(2f);
        checkNotification = false;
        Notification.SetActive(false);
    }

    public void ButtonYes()
    {
        // Time resumes and the gift effect is hidden before the video is shown.
        Time.timeScale = 1;
        DlogQuestion.SetActive(false);
        HideEffectGift();

        AdvertisementManager.instance.rewardBasedVideoAd.Show();
    }
    public void ButtonNo()
    {
        DlogQuestion.SetActive(false);
        Time.timeScale = 1;
    }
    public void ShowReward()
    {
        DlogCongratulate.SetActive(true);
        Time.timeScale = 0;
    }
    public void ButtonConfirmReward()
    {
        DlogCongratulate.SetActive(false);
        // Posts OnChangeCoin with 300 as its value.
        this.PostEvent(EventID.OnChangeCoin, 300);
        Time.timeScale = 1;
    }
}
