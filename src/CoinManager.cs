/*
 * Shows the coin total as text and applies each OnChangeCoin amount, saving the new total through
 * Coin.coin.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Observer;

public class CoinManager : Singleton<CoinManager> {

    [SerializeField]
    Text txtCoin;
    public int numberCoin;

    /// <summary>
    /// The delegate is kept in a field so OnDestroy can remove the same listener it registered.
    /// </summary>
    System.Action<object> onChangeCoin;
    // Use this for initialization
    void Start()
    {
        RegisterListener();
        LoadCoin();
    }

    void RegisterListener()
    {
        onChangeCoin = (param) => ChangeCoin((int)param);
        this.RegisterListener(EventID.OnChangeCoin, onChangeCoin);
    }

    void OnDestroy()
    {
        this.RemoveListener(EventID.OnChangeCoin, onChangeCoin);
    }

    void LoadCoin()
    {
        numberCoin = Coin.coin;
        if (txtCoin != null)
        {
            txtCoin.text = "" + numberCoin + "$";
        }
        
    }

    void ChangeCoin(int value)
    {
        // A negative value spends coins. The text shows the number followed by "$", and the total
        // is saved on every change.
        numberCoin += value;
        if (txtCoin != null)
        {
            txtCoin.text = "" + numberCoin + "$";
        }       
        Coin.coin = numberCoin;     
    }

    
}
