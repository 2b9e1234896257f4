/*
 * Runs the character shop screen. Each card has a saved status: 0 is locked with the Buy button, 1
 * is owned with the Select button, and 2 is in use with the Active button. Statuses live in
 * listIdStatusCard and in PlayerPrefs, one key per index. Start loads them and draws the current
 * card; after that, Update redraws when idCardShow changes, and the click handlers change
 * statuses, save them and redraw through LoadDataCard. Coins are only read here; spending is
 * requested by posting a negative OnChangeCoin amount.
 */
using DG.Tweening;
using Observer;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopManager : Singleton<ShopManager> {
    [SerializeField] private StatCharacterList statCharacterList;
    [SerializeField] private GameObject shadowGame;
    [SerializeField] private GameObject[] listSkinCharacter;
    [SerializeField] private GameObject ButtonBuy;
    [SerializeField] private GameObject ButtonSelect;
    [SerializeField] private GameObject ButtonActive;
    /// <summary>
    /// The length must cover every listCard entry, because LoadImgCard indexes this array with each
    /// card index.
    /// </summary>
    [SerializeField] private int[] listIdStatusCard = new int[6]; //0: Mua ; 1:Chon; 2:Kich Hoat
    [SerializeField] private GameObject[] listCard;
    [SerializeField] private Sprite[] listImgCard;
    [SerializeField] private Sprite[] listImgLockCard;

    private CoinManager coinManager;
    /// <summary>
    /// Last id that was drawn; Update compares it with idCardShow to detect a change.
    /// </summary>
    public int oldIdCardShow;
    public int idCardShow;

    private void Start() {
        coinManager = CoinManager.Instance;

        // Load must run before LoadDataCard so the buttons and card art reflect the saved
        // statuses.
        StartCoroutine(LoadHideShadow());
        Load();
        LoadDataCard(idCardShow);
    }
    private void Update() {
        if (oldIdCardShow != idCardShow) {
            oldIdCardShow = idCardShow;

            LoadDataCard(idCardShow);
        }
    }
    private void Load() {
        // Card 0 defaults to status 2, so a fresh save starts with it owned and in use; every
        // other card starts locked.
        listIdStatusCard[0] = PlayerPrefs.GetInt("ShopManagerlistIdStatusCard" + 0, 2);
        for (int i = 1; i < listIdStatusCard.Length; i++) {
            listIdStatusCard[i] = PlayerPrefs.GetInt("ShopManagerlistIdStatusCard" + i, 0);
        }
    }


    private void LoadDataCard(int id) {
        Info info = new Info();
        info.txtName = statCharacterList.statCharacterInformation[id].characterName;
        info.valuePrice = statCharacterList.statCharacterInformation[id].unlockPrice;
        info.valueAttack = statCharacterList.statCharacterInformation[id].statAttack;
        info.valueDefence = statCharacterList.statCharacterInformation[id].statDefence;
        info.valueHp = statCharacterList.statCharacterInformation[id].statHP;
        info.valueMana = statCharacterList.statCharacterInformation[id].statMana;

        // Stats are posted before the skin and buttons change; UIMananger fills its text fields
        // from this Info.
        this.PostEvent(EventID.OnDragCardCharacter, info);
        LoadSkin(id);
        LoadBtnBuy(id);
        LoadImgCard();
    }

    private void LoadSkin(int id) {
        //Sound click
        InforSound inforSound = new InforSound();
        inforSound.idSpeaker = 1;
        inforSound.idSound = 3;
        // Every redraw plays this sound, including the first one from Start.
        this.PostEvent(EventID.OnPlaySound, inforSound);

        for (int i = 0; i < listSkinCharacter.Length; i++) {
            listSkinCharacter[i].SetActive(false);
        }
        // All skins are hidden first so only the shown card's skin stays active; id must be a
        // valid index here.
        listSkinCharacter[id].SetActive(true);
    }

    private void LoadBtnBuy(int id) {

        // Any other status value leaves the three buttons as they were.
        switch (listIdStatusCard[id]) {
            case 0://Mua
                ButtonBuy.SetActive(true);
                ButtonSelect.SetActive(false);
                ButtonActive.SetActive(false);
                break;
            case 1://Chon
                ButtonBuy.SetActive(false);
                ButtonSelect.SetActive(true);
                ButtonActive.SetActive(false);
                break;
            case 2://Kich hoat
                ButtonBuy.SetActive(false);
                ButtonSelect.SetActive(false);
                ButtonActive.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void LoadImgCard() {
        for (int i = 0; i < listCard.Length; i++) {
            // Statuses 1 and 2 both count as unlocked. For example, statuses {2,0,1,...} give real
            // art to cards 0 and 2 and lock art to card 1.
            if (listIdStatusCard[i] >= 1) {
                listCard[i].GetComponent<SpriteRenderer>().sprite = listImgCard[i];
            } else {
                listCard[i].GetComponent<SpriteRenderer>().sprite = listImgLockCard[i];
            }
        }
    }


    #region __Click__
    public void ClickBtnBack() {
        //Sound ClickSound
        InforSound inforSound = new InforSound();
        inforSound.idSpeaker = 1;
        inforSound.idSound = 1;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        StartCoroutine(LoadShowShadow());
    }

    public void ClickBtnBuy() {
        if (coinManager.numberCoin >= statCharacterList.statCharacterInformation[idCardShow].unlockPrice) {
            //Sound Buy
            InforSound inforSound = new InforSound();
            inforSound.idSpeaker = 2;
            inforSound.idSound = 4;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            // Example: with 600 coins and a price of 500, the card becomes status 1 and is saved,
            // and -500 is posted for the coin listener to apply.
            listIdStatusCard[idCardShow] = 1;
            PlayerPrefs.SetInt("ShopManagerlistIdStatusCard" + idCardShow, listIdStatusCard[idCardShow]);

            this.PostEvent(EventID.OnChangeCoin, -statCharacterList.statCharacterInformation[idCardShow].unlockPrice);

            LoadDataCard(idCardShow);
        } else {
            //Sound Click Loi
            InforSound inforSound = new InforSound();
            inforSound.idSpeaker = 1;
            inforSound.idSound = 1;
            this.PostEvent(EventID.OnPlaySound, inforSound);
        }
    }
    public void ClickBtnSelect() {
        //Sound Click
        InforSound inforSound = new InforSound();
        inforSound.idSpeaker = 2;
        inforSound.idSound = 5;
        this.PostEvent(EventID.OnPlaySound, inforSound);

        // Every status 2 is demoted to 1 before the shown card is promoted, so at most one card is
        // active after this.
        for (int i = 0; i < listIdStatusCard.Length; i++) {
            if (listIdStatusCard[i] == 2) {
                listIdStatusCard[i] = 1;
                PlayerPrefs.SetInt("ShopManagerlistIdStatusCard" + i, 1);
            }
        }
        listIdStatusCard[idCardShow] = 2;
        PlayerPrefs.SetInt("ShopManagerlistIdStatusCard" + idCardShow, listIdStatusCard[idCardShow]);

        // The chosen index is also saved under its own key, separate from the status keys.
        PlayerPrefs.SetInt("ShopManageridSelectCard", idCardShow);

        LoadDataCard(idCardShow);
    }
    #endregion

    /// <summary>
    /// The Menu scene loads one second after the show trigger, giving the fade animation time to
    /// play.
    /// </summary>
    private IEnumerator LoadShowShadow() {
        shadowGame.SetActive(true);
        shadowGame.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Menu");
    }
    private IEnumerator LoadHideShadow() {
        shadowGame.GetComponent<Animator>().SetTrigger("hide");
        yield return new WaitForSeconds(1);
        // The overlay is switched off after the hide animation so it stops covering the shop.
        shadowGame.SetActive(false);
    }


}
