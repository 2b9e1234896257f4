/*
 * Handles the pause-menu buttons, and each one first posts a click sound. Pause shows the popup
 * and shadow and sets time to 0. Resume and Home set time back to 1, and Home then loads Menu.
 * Setting swaps the pause popup for the settings popup at full scale. Exit passes control to the
 * PopupExitController singleton.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Observer;

public class PopupPause : MonoBehaviour
{
    [SerializeField] GameObject popup;
    [SerializeField] GameObject shadow;
    [SerializeField] GameObject popupSetting;
    [SerializeField] GameObject popupExit;
    InforSound inforSound = new InforSound();

    public void ClickBtnPause()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        popup.SetActive(true);
        shadow.SetActive(true);
        Time.timeScale = 0;
    }

    public void ClickBtnResume()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        Time.timeScale = 1;
        shadow.SetActive(false);
        popup.SetActive(false);
    }

    public void ClickBtnHome()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        // Time.timeScale persists across scene loads, so it is reset before Menu loads.
        Time.timeScale = 1;
        shadow.SetActive(false);
        popup.SetActive(false);
        SceneManager.LoadScene("Menu");
    }

    public void ClickBtnSetting()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        popupSetting.SetActive(true);
        popupSetting.transform.DOScale(new Vector3(1, 1, 1), 0f);
        // The shadow stays active and time stays at 0, so the game remains paused behind the
        // settings popup.
        popup.SetActive(false);
    }

    public void ClickBtnExit()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        // The exit popup records the current scale of 0 here, so its No button returns the game to
        // the paused state.
        PopupExitController.Instance.ClickBtnExit();
    }
}
