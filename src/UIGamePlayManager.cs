/*
 * Updates the gameplay HUD bars from dispatcher events. Start subscribes three handlers: the main
 * character's HP, the main character's mana and the boss's HP. Each handler casts the event
 * payload to its data type and sets the matching bar's fill to value divided by max.
 */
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
        // Each lambda casts the object payload directly, so a payload of another type throws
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
        // The float cast avoids integer division: 30 / 120 gives 0.25, not 0. The max value must
        // be nonzero, and Image clamps fillAmount to 0–1.
        barHpMC.GetComponent<Image>().fillAmount = (float)uiHPMain.valueHp / uiHPMain.valueHpMax;
    }

    void OnChangeBarManaMC(UIManaMain uiManaMain)
    {
        // Uses the same ratio as the HP bar; for example, 45 mana of 90 gives a fill of 0.5.
        barManaMC.GetComponent<Image>().fillAmount = (float)uiManaMain.valueMana / uiManaMain.valueManaMax;
    }

    void OnChangeBarHPBoss(UIHpBoss uiHpBoss)
    {
        // The boss bar uses the same ratio, so its max must also be nonzero.
        barHpBoss.GetComponent<Image>().fillAmount = (float)uiHpBoss.valueHp / uiHpBoss.valueHpMax;
    }
}
