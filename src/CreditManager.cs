/*
 * Stores coin balances per currency id in PlayerPrefs under "coin_" plus the id.
 */
using UnityEngine;

public class CreditManager
{
    public static CreditManager instance;

    public void Initialise() {
        instance = this;
    }

    public int getBalance(int currency_id) {
        // An unset key reads as 0.
        return PlayerPrefs.GetInt("coin_" + currency_id);
    }

    public void addBalance(int currency_id, int amount)
    {
        PlayerPrefs.SetInt("coin_" + currency_id, getBalance(currency_id) + amount);
    }

}
