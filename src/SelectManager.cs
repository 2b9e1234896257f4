/*
 * Runs the level-select scene as an automatic sequence. It fades out a shadow and reads the
 * current level, the previous level and the chosen character from PlayerPrefs. It then slides a
 * boss frame between level positions, shows the character's frame, and loads GamePlay about 5.2
 * seconds after Start. Both slide coroutines save idLevel as the new previous level. The Back and
 * Shop buttons fade the shadow in and load Menu or Shop.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.SceneManagement;
using Observer;

public class SelectManager : MonoBehaviour
{ 
    [SerializeField] GameObject frameBoss;
    [SerializeField] GameObject[] listFrameBoss;
    [SerializeField] GameObject[] listFrameMC;
    [SerializeField] GameObject shadowGame;
    [SerializeField] GameObject effectPick;
    [SerializeField] GameObject effectPick1;
    [SerializeField] Transform[] listPosFrame;
    [SerializeField] int idLevel;
    [SerializeField] int idLevelOld;
    [SerializeField] int idMainCharacter;

    void Start()
    {
        StartCoroutine(LoadHideShadow());
        LoadFrame();
    }

    void LoadFrame()
    {
        // GetInt returns 0 for a missing key, so on the first run both levels are 0 and the
        // forward slide is chosen.
        idLevel = PlayerPrefs.GetInt("SelectManageridLevel");
        idLevelOld = PlayerPrefs.GetInt("SelectManageridLevelOld");
        idMainCharacter = PlayerPrefs.GetInt("ShopManageridSelectCard");

        // Backward example: idLevel 1 with old 3 jumps to position 4 and slides to position 3.
        // Forward example: idLevel 2 with old 1 jumps to position 2 and slides to 3. listPosFrame
        // needs at least idLevel + 2 or idLevelOld + 2 entries.
        if (idLevel < idLevelOld)
        {
            StartCoroutine(delaySpinBack());
        }
        else
        {
            StartCoroutine(delaySpinNext());
        }

        // Only the chosen character's frame is activated, and the others keep their scene state.
        // idMainCharacter must be a valid index into listFrameMC.
        listFrameMC[idMainCharacter].SetActive(true);
        StartCoroutine(delayLoadScenes());
    }

    public void OnBtnBack()
    {
        InforSound inforSound = new InforSound();
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        StartCoroutine(LoadShowShadow());
    }

    public void OnBtnShop()
    {
        InforSound inforSound = new InforSound();
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        StartCoroutine(LoadShowShadowShop());
    }

    IEnumerator delaySpinNext()
    {
        // A zero-duration tween places the frame at its start position before the one-second
        // pause.
        frameBoss.transform.DOMove(listPosFrame[idLevel].position, 0);
        yield return new WaitForSeconds(1f);
        frameBoss.transform.DOMove(listPosFrame[idLevel + 1].position, 2f).SetEase(Ease.InOutBack);
        idLevelOld = idLevel;
        PlayerPrefs.SetInt("SelectManageridLevelOld", idLevelOld);
    }

    IEnumerator delaySpinBack()
    {
        frameBoss.transform.DOMove(listPosFrame[idLevelOld + 1].position, 0);
        yield return new WaitForSeconds(1f);
        frameBoss.transform.DOMove(listPosFrame[idLevelOld].position, 2f).SetEase(Ease.InOutBack);
        idLevelOld = idLevel;
        PlayerPrefs.SetInt("SelectManageridLevelOld", idLevelOld);
    }

    IEnumerator delayLoadScenes()
    {
        // Timing: 3 + 0.2 + 1 + 1 = 5.2 seconds from Start to the GamePlay load. LoadHideShadow's
        // one-second fade has long finished by then.
        yield return new WaitForSeconds(3f);
        InforSound inforSound = new InforSound();
        inforSound.idSpeaker = 2;
        inforSound.idSound = 2;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        effectPick1.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        // The same InforSound is posted again with the same ids, so the pick sound plays once for
        // each effect.
        inforSound.idSpeaker = 2;
        inforSound.idSound = 2;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        effectPick.SetActive(true);
        yield return new WaitForSeconds(1f);
        // Only the shadow shows here; LoadShowShadow would also load Menu in the frame that
        // GamePlay loads.
        shadowGame.SetActive(true);
        shadowGame.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(1f);   
        SceneManager.LoadScene("GamePlay");
    }

    IEnumerator LoadShowShadow()
    {
        shadowGame.SetActive(true);
        shadowGame.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Menu");    
    }

    IEnumerator LoadShowShadowShop()
    {
        shadowGame.SetActive(true);
        shadowGame.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Shop");
    }

    IEnumerator LoadHideShadow()
    {
        // The overlay is activated first so its Animator can play "hide". It is then deactivated
        // after one second.
        shadowGame.SetActive(true);
        shadowGame.GetComponent<Animator>().SetTrigger("hide");
        yield return new WaitForSeconds(1f);
        shadowGame.SetActive(false);
    }
}
