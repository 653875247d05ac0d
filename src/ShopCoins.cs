/*
 * Stores the coin balance in PlayerPrefs under "ShopCoins", with 200 coins on first run. Static
 * helpers read and change it, and Update mirrors it into a Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCoins : MonoBehaviour
{
    public int curCoin { get { return PlayerPrefs.GetInt("ShopCoins", 200); } set { PlayerPrefs.SetInt("ShopCoins", value); } }
    public Text curCoinTxt;

    //用于商店或词句具有具体金币使用的地方 这里的金币均为正数
    public static int GetCurCoin()
    {
        return PlayerPrefs.GetInt("ShopCoins", 200);
    }

    public static void UseCoin(int coin)
    {
        // Adds the signed amount, so callers spend by passing a negative value, for example -200.
        PlayerPrefs.SetInt("ShopCoins", PlayerPrefs.GetInt("ShopCoins", 200) + coin);
    }

    public static bool isCoinEnough(int coin)
    {
        return GetCurCoin() >= coin ? true : false;
    }

    // Update is called once per frame
    void Update()
    {
        // Writes the text only when the shown value differs, so the label follows changes made
        // through the static helpers.
        if (curCoinTxt.text!=curCoin.ToString())
        {
            curCoinTxt.text = curCoin.ToString();
        }
    }
}
