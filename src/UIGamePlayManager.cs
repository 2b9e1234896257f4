using UnityEngine;
using UnityEngine.UI;
using Observer;

public class UIGamePlayManager : MonoBehaviour
{
    MainCharacterController mainCharacterController;
    [SerializeField] Image iconMainCharacter;
    [SerializeField] Image iconBoss;
    [SerializeField] Image barHpMC;
    [SerializeField] Image barManaMC;
    [SerializeField] Image barHpBoss;
    [SerializeField] Sprite[] listIconMC;
    [SerializeField] Sprite[] listIconBoss;

    void Start()
    {
        mainCharacterController = MainCharacterController.Instance;
        RegisterListener();
    }

    private void RegisterListener()
    {
        // Each cast assumes the poster sends exactly that payload type. Any other payload throws
        // InvalidCastException inside the callback.
        this.RegisterListener(EventID.OnChangeBarHpMC, (param) => OnChangeBarHPMC((UIHpMain)param));
        this.RegisterListener(EventID.OnChangeBarManaMC, (param) => OnChangeBarManaMC((UIManaMain)param));
        this.RegisterListener(EventID.OnChangeBarHPBoss, (param) => OnChangeBarHPBoss((UIHpBoss)param));
    }

    void LoadIcon()
    {

    }

    void OnChangeBarHPMC(UIHpMain uiHPMain)
    {
        // The float casts avoid integer division: 30 / 120 gives 0.25, not 0. The max value must
        // be nonzero, and Image clamps fillAmount to 0–1.
        float percherBarHpMC = (float)uiHPMain.valueHp / (float)uiHPMain.valueHpMax;
        barHpMC.GetComponent<Image>().fillAmount = percherBarHpMC;
    }

    void OnChangeBarManaMC(UIManaMain uiManaMain)
    {
        float percherBarManaMC = (float)uiManaMain.valueMana / (float)uiManaMain.valueManaMax ;
        barManaMC.GetComponent<Image>().fillAmount = percherBarManaMC;
    }

    void OnChangeBarHPBoss(UIHpBoss uiHpBoss)
    {
        float percherBarHpBoss = (float)uiHpBoss.valueHp / (float)uiHpBoss.valueHpMax;
        barHpBoss.GetComponent<Image>().fillAmount = percherBarHpBoss;
    }
}
