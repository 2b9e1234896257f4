/*
 * Shows an exit-confirmation popup, opened by the Android Back or Home key or by other scripts
 * through the singleton Instance. Opening hides each active popup in listPopup and marks it in the
 * matching isPopupActive slot, and No brings back exactly those. When isGamePlay is set, opening
 * freezes time and No restores the earlier scale. Yes resets time, tries an ad, shows a thank-you
 * object and quits two seconds later.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Observer;

public class PopupExitController : Singleton<PopupExitController>
{
    [SerializeField] GameObject objShadow;
    [SerializeField] GameObject popupExit;
    [SerializeField] GameObject ThankYou;
    /// <summary>
    /// listPopup and isPopupActive are parallel arrays that share each index.
    /// </summary>
    [SerializeField] GameObject[] listPopup;
    [SerializeField] bool[] isPopupActive;
    Transform t;
    public bool isGamePlay;
    float timeScaleOld;
    InforSound inforSound = new InforSound();

    void Start()
    {
        t = popupExit.transform;
        // The flags array is rebuilt from listPopup's length at Start, which replaces any
        // serialized values with all false.
        isPopupActive = new bool[listPopup.Length];
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Home))
            {
                ClickBtnExit();
            }
        }
    }

    public void ClickBtnExit()
    {
        // On a second press, a popup hidden by the first press is already inactive, so its flag
        // stays true from the first press.
        for (int i = 0; i < listPopup.Length; i++)
        {
            if (listPopup[i].activeSelf)
            {
                isPopupActive[i] = true;
                listPopup[i].SetActive(false);
            }
        }

        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        if (isGamePlay)
        {
            // Kept for ClickBtnNo; a second press while the popup shows keeps the first value.
            if (!popupExit.activeSelf)
            {
                timeScaleOld = Time.timeScale;
            }
            Time.timeScale = 0;
        }

        popupExit.SetActive(true);
        objShadow.SetActive(true);
        // Runs on unscaled time, so it grows while the game is frozen.
        t.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
    }

    public void ClickBtnYes()
    {
        popupExit.SetActive(false);
        objShadow.SetActive(false);

        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        // Resetting to 1 lets the two-second WaitForSeconds in WaitExit run, because that wait
        // uses scaled time and would stall at scale 0.
        Time.timeScale = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch { }

        ThankYou.SetActive(true);
        StartCoroutine(WaitExit());       
    }

    IEnumerator WaitExit()
    {
        // The two seconds give the thank-you object time to show before the app quits.
        yield return new WaitForSeconds(2f);
        Application.Quit();
    }

    public void ClickBtnNo()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        // Gives back the time scale that ClickBtnExit found, such as 0 under the pause popup.
        if (isGamePlay)
        {
            Time.timeScale = timeScaleOld;
        }

        t.DOScale(new Vector3(0, 0, 0), 0f).SetEase(Ease.Linear).OnComplete(() =>
        {
            objShadow.SetActive(false);
            popupExit.SetActive(false);

            // Each flagged popup is shown again and its flag is cleared, so the next open records
            // from a clean state.
            for (int i = 0; i < isPopupActive.Length; i++)
            {
                if (isPopupActive[i])
                {
                    listPopup[i].SetActive(true);
                    isPopupActive[i] = false;
                }
            }    
        });       
    }
}
