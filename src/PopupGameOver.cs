/*
 * Shows the end-of-match win or lose popup and moves on to the next scene. Start saves the UTC
 * start time to PlayerPrefs, and when the match ends LoadTime turns the gap into seconds alive.
 * That value, with the level id, sets the coin reward, and the level id also picks which boss
 * names to show. Win and lose each check the other popup is inactive, so at most one appears. The
 * win path advances the saved level and loads level select by itself, while the lose path waits
 * for a button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Observer;

public class PopupGameOver : Singleton<PopupGameOver> {


    #region  OBJECT
    [SerializeField] GameObject popupWin;
    [SerializeField] GameObject popupLose;
    [SerializeField] GameObject shadowPopup;
    [SerializeField] GameObject popupLoadScene;
    #endregion

    /// <summary>
    /// Serialized, but Start overwrites it with the saved level, defaulting to 0.
    /// </summary>
    [SerializeField] int idLevel;

    [SerializeField] Text txtNameBoss;
    [SerializeField] Text txtNameBoss1;
    [SerializeField] Text txtCoin;
    [SerializeField] Text txtCoin1;
    [SerializeField] Text txtTimeLife;
    [SerializeField] Text txtTimeLife1;

    /// <summary>
    /// Stops a second tap on Replay or Menu from starting another scene load.
    /// </summary>
    bool isClick = false;

    int timeLife;
    int bonusCoin;

    #region STATIC
    /// <summary>
    /// Eight names, indexed 0 to 7 by the boss-name logic in both popups.
    /// </summary>
    string[] strNameBoss = new string[] { "Picolu", "CaRuck", "Geru", "Friezu", "Mabuu", "Cellu", "Coorlu", "Brolu" };
    #endregion

    #region AUDIO
    InforSound inforSound = new InforSound();
    #endregion

    private void Start()
    {
        idLevel = PlayerPrefs.GetInt("SelectManageridLevel", 0);

        SaveTime();   
    }

    /// <summary>
    /// Saves day of month, hour, minute and second as a colon-separated string.
    /// </summary>
    void SaveTime()
    {
        System.DateTime dateTime = System.DateTime.UtcNow;

        int day = dateTime.Day;
        int hour = dateTime.Hour;
        int minutes = dateTime.Minute;
        int second = dateTime.Second;

        string strTimeSave = day + ":" + hour + ":" + minutes + ":" + second;
        PlayerPrefs.SetString("timestart", strTimeSave);
    }
    void LoadTime()
    {
        string strTime = PlayerPrefs.GetString("timestart");
        int day = 1;
        int hour = 0;
        int minutes = 0;
        int second = 0;

        string[] timesplit;
        // An empty value (nothing saved) keeps the defaults 1:0:0:0. If a part fails to parse, the
        // parts parsed before it keep their values and the rest stay at their defaults.
        if (!strTime.Equals(string.Empty))
        {
            timesplit = strTime.Split(':');
            try
            {
                day = int.Parse(timesplit[0]);
                hour = int.Parse(timesplit[1]);
                minutes = int.Parse(timesplit[2]);
                second = int.Parse(timesplit[3]);
            }
            catch
            {

            }
        }

        System.DateTime datetimeTemp = System.DateTime.UtcNow;

        int dayNow = datetimeTemp.Day;
        int hourNow = datetimeTemp.Hour;
        int minutesNow = datetimeTemp.Minute;
        int secondNow = datetimeTemp.Second;

        // Seconds counted from day of month: saved 3:10:0:0 and now 3:10:2:5 give 36000 + 125 and
        // 36000 as the hour parts, so timeLife is 125.
        int valueSave = day * 24 * 3600 + hour * 3600 + minutes * 60 + second;
        int valueNow = dayNow * 24 * 3600 + hourNow * 3600 + minutesNow * 60 + secondNow;

        timeLife = valueNow - valueSave;
    }

    public void ShowPopupWin()
    {
        if (popupLose.activeSelf == false)
        {
            StartCoroutine(LoadFadeAudio(6));
            LoadTime();

            // Faster wins pay more. Level 3 in 125 s gives 6000 - 1250 = 4750, and anything under
            // 1000, such as every level-0 win, is raised to 1000.
            bonusCoin = idLevel * 2000 - timeLife * 10;
            if (bonusCoin < 1000)
            {
                bonusCoin = 1000;
            }

            // Levels 0 to 7 show one boss and 8 to 15 show two consecutive ones, for example level
            // 10 shows names 2 and 3; level 15 pairs the last name with the first. Levels 16 to 21
            // show three, so level 21 shows names 5, 6 and 7. For 22 and above the text is left
            // unchanged.
            if (idLevel < 8)
            {
                txtNameBoss1.text = strNameBoss[idLevel];
            }
            else if (idLevel < 16)
            {
                if (idLevel != 15)
                {
                    txtNameBoss1.text = strNameBoss[idLevel - 8] + " + " + strNameBoss[idLevel - 7];
                }
                else
                {
                    txtNameBoss1.text = strNameBoss[7] + " + " + strNameBoss[0];
                }
            }
            else if (idLevel < 22)
            {
                txtNameBoss1.text = strNameBoss[idLevel - 16] + " + " + strNameBoss[idLevel - 15] + "\n + " + strNameBoss[idLevel - 14];
            }
            txtCoin1.text = "" + bonusCoin + "$";
            txtTimeLife1.text = "" + timeLife + "s";

            // The level is advanced inside LoadPopupWin, after the name text above has been set
            // from the finished level.
            StartCoroutine(LoadPopupWin());
            this.PostEvent(EventID.OnChangeCoin, bonusCoin);
        }
    }
    public void ShowPopupLose()
    {
        if (popupWin.activeSelf == false)
        {
            try
            {
                // Any error from the ad call is swallowed, so the popup still opens.
                MyAdvertisement.ShowFullNormal();
            }
            catch { }
            StartCoroutine(LoadFadeAudio(7));
            LoadTime();
            // Losing pays for time survived: 125 s on level 3 gives 1250 + 300 = 1550.
            bonusCoin = timeLife * 10 + (idLevel * 100);

            if (idLevel < 8)
            {
                txtNameBoss.text = strNameBoss[idLevel];
            }
            else if (idLevel < 16)
            {
                if (idLevel != 15)
                {
                    txtNameBoss.text = strNameBoss[idLevel - 8] + " + " + strNameBoss[idLevel - 7];
                }
                else
                {
                    txtNameBoss.text = strNameBoss[7] + " + " + strNameBoss[0];
                }
            }
            else if (idLevel < 22)
            {
                txtNameBoss.text = strNameBoss[idLevel - 16] + " + " + strNameBoss[idLevel - 15] + "\n + " + strNameBoss[idLevel - 14];
            }
            txtCoin.text = "" + bonusCoin + "$";
            txtTimeLife.text = "" + timeLife + "s";
            shadowPopup.SetActive(true);
            popupLose.SetActive(true);

            this.PostEvent(EventID.OnChangeCoin, bonusCoin);
        }
    }

    #region PUBLIC FUNC
    public void BtnReplay()
    {
        // Saves one less than the current level, but never less than 0, before the scene loads.
        if (idLevel > 0)
        {
            idLevel--;
        }
        PlayerPrefs.SetInt("SelectManageridLevel", idLevel);
        StartCoroutine(LoadReplay());
    }
    public void BtnMenu()
    {
        if (idLevel > 0)
        {
            idLevel--;
        }
        PlayerPrefs.SetInt("SelectManageridLevel", idLevel);
        StartCoroutine(LoadMenu());
    }
    public void BtnExit()
    {
        // The exit popup records the lose popup as open first, so No brings it back.
        PopupExitController.Instance.ClickBtnExit();
        popupLose.SetActive(false);
    }
    #endregion

    #region IENUMERATOR
    IEnumerator LoadMenu()
    {
        if (!isClick)
        {
            isClick = true;
            popupLoadScene.SetActive(true);
            // The delay lets the loading overlay show before the scene switch.
            yield return new WaitForSeconds(1.933f);
            SceneManager.LoadScene("Menu");
            isClick = false;
        }
    }
    IEnumerator LoadReplay()
    {
        if (!isClick)
        {
            isClick = true;
            popupLoadScene.SetActive(true);
            yield return new WaitForSeconds(1.933f);
            SceneManager.LoadScene("SelectLevel");
            isClick = false;
        }
    }
    IEnumerator LoadPopupWin()
    {
        shadowPopup.SetActive(true);
        popupWin.SetActive(true);
        // Tweens the popup to full scale over one second with an overshooting ease.
        popupWin.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBack);
        // Levels advance up to 20, and finishing level 20 wraps the saved level back to 0.
        if (idLevel < 20)
        {
            idLevel++;
        }
        else
        {
            idLevel = 0;
        }
        PlayerPrefs.SetInt("SelectManageridLevel", idLevel);

        // The popup stays up for 3 seconds, then the ad call, then 2 more seconds before level
        // select loads.
        yield return new WaitForSeconds(3f);

        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch { }
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("SelectLevel");
    }
    IEnumerator LoadFadeAudio(int x)
    {
        // Fades the first audio source out over 0.3 s and back in after 0.4 s, then plays sound x
        // on speaker 0 (6 for win, 7 for lose).
        SoundManager.Instance.listAudioSource[0].DOFade(0, 0.3f);
        yield return new WaitForSeconds(0.4f);
        SoundManager.Instance.listAudioSource[0].DOFade(1, 0.3f);
        inforSound.idSpeaker = 0;
        inforSound.idSound = x;
        this.PostEvent(EventID.OnPlaySound, inforSound);
    }
    #endregion
}
