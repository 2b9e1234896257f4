/*
 * Spawns the boss for the saved level as a child of this object and shows its icon. Each time an
 * OnNextBoss event arrives, it spawns the following boss. It also holds the movement points and
 * the death point that BossController reads through the singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using Observer;

public class BossManager : Singleton<BossManager>
{
    [SerializeField]
    GameObject iconBoss;
    [SerializeField]
    GameObject[] listBoss;
    [SerializeField]
    Sprite[] listIconBoss;

    int idLevel;

    GameObject objBoss;
    /// <summary>
    /// Move targets for BossController.delayMove. Bosses 0 to 3 use the first eight and the others
    /// the first ten.
    /// </summary>
    public Transform[] listPos;
    /// <summary>
    /// A dying boss is moved here at once in delay_Die.
    /// </summary>
    public Transform listPosDie;

    Transform t;
    Image imgIconBoss;
    // Use this for initialization
    void Start ()
    {
        RegisterListener();
        t = gameObject.transform;
        imgIconBoss = iconBoss.GetComponent<Image>();
        idLevel = PlayerPrefs.GetInt("SelectManageridLevel", 0);       
        SelectBoss(idLevel);      
    }

    void RegisterListener()
    {
        this.RegisterListener(EventID.OnNextBoss, (param) => NextBoss((int)param));
    }

    /// <summary>
    /// Levels 0-7, 8-15 and 16-21 start from listBoss[id], listBoss[id - 8] and listBoss[id - 16];
    /// for example, level 13 spawns listBoss[5]. Index 5 is always turned 180 degrees about Y,
    /// which covers levels 5, 13 and 21.
    /// </summary>
    void SelectBoss(int id)
    {
        if(id < 8)
        {
            if(id != 5)
            {
                objBoss = Instantiate(listBoss[id], t.position, Quaternion.identity);
            }
            else
            {
                objBoss = Instantiate(listBoss[id], t.position, Quaternion.AngleAxis(180f, Vector3.up));
            }        
            imgIconBoss.sprite = listIconBoss[id];
        }
        else if(id < 16)
        {
            if(id != 13)
            {
                objBoss = Instantiate(listBoss[id - 8], t.position, Quaternion.identity);
            }
            else
            {
                objBoss = Instantiate(listBoss[id - 8], t.position, Quaternion.AngleAxis(180f, Vector3.up));
            }
            imgIconBoss.sprite = listIconBoss[id - 8];
        }
        else if(id < 22)
        {
            if (id != 21)
            {
                objBoss = Instantiate(listBoss[id - 16], t.position, Quaternion.identity);
            }
            else
            {
                objBoss = Instantiate(listBoss[id - 16], t.position, Quaternion.AngleAxis(180f, Vector3.up));
            }
            imgIconBoss.sprite = listIconBoss[id - 16];
        }     
        objBoss.transform.SetParent(t);
        // SetNativeSize resizes the icon Image to the new sprite's own size.
        imgIconBoss.SetNativeSize();
    }

    /// <summary>
    /// id is the idBoss of the boss that just died, and the next boss is listBoss[id + 1], with
    /// index 5 turned as in SelectBoss. An id of -1, sent at level 15, gives listBoss[0].
    /// </summary>
    void NextBoss(int id)
    {
        if(id + 1 != 5)
        {
            objBoss = Instantiate(listBoss[id + 1], t.position, Quaternion.identity);
        }
        else
        {
            objBoss = Instantiate(listBoss[id + 1], t.position, Quaternion.AngleAxis(180f, Vector3.up));
        }      
        objBoss.transform.SetParent(t);
        iconBoss.GetComponent<Image>().sprite = listIconBoss[id + 1];
        iconBoss.GetComponent<Image>().SetNativeSize();
    }
}
