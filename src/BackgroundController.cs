/*
 * Gives both background objects the same randomly chosen sprite at start.
 */
using UnityEngine;
using Observer;

public class BackgroundController : MonoBehaviour
{
    public Sprite[] listSpriteBG;
    public GameObject[] bg;

    void Start()
    {
        RandomBG();
    }
    void RandomBG()
    {
        // The upper bound is exclusive, giving 0 to 4.
        int sprite = Random.Range(0, 5);
        bg[0].GetComponent<SpriteRenderer>().sprite = listSpriteBG[sprite];
        bg[1].GetComponent<SpriteRenderer>().sprite = listSpriteBG[sprite];
    }
}
