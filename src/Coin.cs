/*
 * Keeps the coin total in PlayerPrefs under "Coin". The first read with no saved value stores and
 * returns 100.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public static int coin
    {
        get
        {
            if (!PlayerPrefs.HasKey("Coin"))
            {
                PlayerPrefs.SetInt("Coin", 100);
            }
            return PlayerPrefs.GetInt("Coin");
        }
        set { PlayerPrefs.SetInt("Coin", value); }
    }  
}
