/*
 * Fills the shop's text fields from the Info posted under OnDragCardCharacter, showing price 0 as
 * FREE and a price such as 250 as "250 $".
 */
using Observer;
using UnityEngine;
using UnityEngine.UI;

public class UIMananger : MonoBehaviour {
    [SerializeField] private Text txtName;
    [SerializeField] private Text txtPrice;
    [SerializeField] private Text txtValueAttack;
    [SerializeField] private Text txtValueDefence;
    [SerializeField] private Text txtValueHp;
    [SerializeField] private Text txtValueMana;


    private void Start() {
        // The listener is added in Start, so an event posted before this runs is not shown.
        this.RegisterListener(EventID.OnDragCardCharacter, (param) => OnDragCardCharacter((Info)param));
    }

    #region __Regis__
    private void OnDragCardCharacter(Info info) {
        txtName.text = info.txtName;
        if (info.valuePrice == 0) {
            txtPrice.text = "FREE";
        } else {
            txtPrice.text = "" + info.valuePrice + " $";
        }
        txtValueAttack.text = "" + info.valueAttack;
        txtValueDefence.text = "" + info.valueDefence;
        txtValueHp.text = "" + info.valueHp;
        txtValueMana.text = "" + info.valueMana;
    }
    #endregion
}
