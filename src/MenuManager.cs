/*
 * Drives the main menu. On start it plays a "hide" animation on a shadow overlay. The Play and
 * Shop buttons post a click sound through the event dispatcher, then run a coroutine that waits
 * before loading SelectLevel or Shop. All three coroutines share the isClick flag, so a press made
 * while a transition runs is ignored, although its sound still plays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Observer;
using System.Collections;

public class MenuManager : MonoBehaviour
{
    bool isClick = false;
    [SerializeField] GameObject shadowGame;
    [SerializeField] GameObject popupLoadScene;
    /// <summary>
    /// A single InforSound is reused, and its two ids are overwritten before every post.
    /// </summary>
    InforSound inforSound = new InforSound();
    void Start()
    {
        StartCoroutine(LoadStart());
    }

    public void ClickBtnPlay()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 2;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        StartCoroutine(LoadPlay());
    }

    public void ClickBtnShop()
    {
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        StartCoroutine(LoadShop());
    }

    IEnumerator LoadStart()
    {
        if (isClick!=true)
        {
            isClick = true;
            // The Animator is enabled before the trigger is set, so the trigger has an active
            // Animator to act on.
            shadowGame.GetComponent<Animator>().enabled = true;
            shadowGame.GetComponent<Animator>().SetTrigger("hide");
            yield return new WaitForSeconds(0.7f);
            // The overlay is deactivated after the 0.7-second animation, so it no longer covers
            // the menu.
            shadowGame.SetActive(false);
            isClick = false;
        }      
    }

    IEnumerator LoadPlay()
    {
        if (isClick != true)
        {
            isClick = true;
            // The popup stays up for the wait below, then the scene change replaces it.
            popupLoadScene.SetActive(true);
            yield return new WaitForSeconds(1.933f);
            SceneManager.LoadScene("SelectLevel");
            isClick = false;
        }   
    }

    IEnumerator LoadShop()
    {
        if (isClick != true)
        {
            isClick = true;
            shadowGame.SetActive(true);
            shadowGame.GetComponent<Animator>().enabled = true;
            // The "show" trigger plays the opposite of LoadStart's "hide", covering the screen
            // before the Shop scene loads.
            shadowGame.GetComponent<Animator>().SetTrigger("show");
            yield return new WaitForSeconds(0.7f);
            SceneManager.LoadScene("Shop");
            isClick = false;
        }    
    }
}
