/*
 * Opens a settings popup with an OutBack scale-up tween and closes it by snapping its scale to
 * zero, posting a click sound each time. Other scripts reach it through its singleton Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Observer;

public class PopupSettingController : Singleton<PopupSettingController>
{
    [SerializeField] GameObject popupSetting;
    [SerializeField] GameObject shadowPopup;
    Transform t;
    InforSound inforSound = new InforSound();

    void Start()
    {
        t = popupSetting.transform;
    }

    public void ClickBtnSetting()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        popupSetting.SetActive(true);
        shadowPopup.SetActive(true);
        t.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack);
    }

    public void ClickBtnExit()
    {
        // Closing sets time back to 1, so settings opened from PopupPause also unpause the game
        // when closed.
        Time.timeScale = 1;
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        shadowPopup.SetActive(false);
        // The popup is deactivated only in OnComplete, after the zero-length scale tween has
        // finished.
        t.DOScale(new Vector3(0, 0, 0), 0f).OnComplete(() =>
        {
            popupSetting.SetActive(false);
        });
    }
}
