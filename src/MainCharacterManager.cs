/*
 * Spawns the hero chosen in the shop and routes the skill buttons to it. Start reads the saved
 * card id, instantiates that hero prefab under this object, shows its icon, and keeps the hero's
 * controller, which BtnSkill calls later. Skill 4 also has a 20-second cooldown, shown by the
 * shadow over its button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainCharacterManager : MonoBehaviour
{
    [SerializeField] GameObject iconMainCharacter;
    [SerializeField] GameObject[] listMain;
    [SerializeField] Sprite[] listIconMain;
    [SerializeField] GameObject shadownBtn4;

    MainCharacterController mainCharacterController;

    int idMain; // nhan vat dang duoc chon

    GameObject objMain;

    private void Start()
    {
        // The key defaults to 0 when nothing is saved, so the first prefab is used.
        idMain = PlayerPrefs.GetInt("ShopManageridSelectCard");
        SelectMainCharacter(idMain);
        // Must run after SelectMainCharacter, because objMain is only assigned there.
        mainCharacterController = objMain.GetComponent<MainCharacterController>();
    }

    void SelectMainCharacter(int id)
    {
        // The id indexes both listMain and listIconMain, so both arrays need an entry for it.
        objMain = Instantiate(listMain[id], gameObject.transform.position, Quaternion.identity); // obj khoi tao
        objMain.transform.SetParent(gameObject.transform);

        iconMainCharacter.GetComponent<Image>().sprite = listIconMain[id];
        iconMainCharacter.GetComponent<Image>().SetNativeSize();
    }

    public void BtnSkill(int id)
    {
        switch (id)
        {
            case 0:
                mainCharacterController.Attack_Skill_0(); // skill cung bien
                break;
            case 1:
                mainCharacterController.Attack_Skill_1(); // skill tan xao
                break;
            case 2:
                mainCharacterController.Attack_Skill_2(); // skill ban co so
                break;
            case 3:
                mainCharacterController.Attack_Skill_3(); // skill ban sung
                break;
            case 4:
                StartCoroutine(delay_Skill4()); // skill cuong hoa
                break;
        }
    }

    IEnumerator delay_Skill4()
    {
        // The shadow's active state is the cooldown lock. The cooldown starts even if the
        // controller refuses the skill because another skill holds its lock.
        if (!shadownBtn4.activeSelf)
        {
            shadownBtn4.SetActive(true);
            mainCharacterController.Attack_Skill_4(); // skill cuong hoa
            yield return new WaitForSeconds(20);
            shadownBtn4.SetActive(false);
        }
    }

   
}
