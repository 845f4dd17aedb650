/*
 * Shows one gold coin pack's amount and its cost with commas on two labels, keeps the pack, and
 * passes it to the shop manager when BuyGoldCoin is called, so UiGoldCoinPackInit must run first.
 */
using UnityEngine;

public class UIGoldCoinPack : MonoBehaviour
{
    public UILabel GCAmount;

    public UILabel cost;

    GoldCoinPack goldCoinPack;

    //매개변수를 받아 goldCoinPack 설정
    public void UiGoldCoinPackInit(GoldCoinPack goldCoinPack)
    {
        GCAmount.text = goldCoinPack.GCAmount.ToString();

        cost.text = SetCost(goldCoinPack.cost.ToString());

        this.goldCoinPack = goldCoinPack;
    }

    //3자리수마다 ,를 덧붙히는 함수
    string SetCost(string rawCost)
    {
        if (rawCost.Length <= 3)
        {
            return rawCost;
        }

        int count = 0;
        string newStr = string.Empty;
        string tempStr = string.Empty;

        // Reads the digits from the end and adds a comma after every third one unless it is the
        // first digit, so 1234567 becomes 765,432,1, and the loop below reverses it to 1,234,567.
        for (int i = rawCost.Length - 1; i >= 0; i--)
        {
            tempStr += rawCost[i];
            count++;
            if (count % 3 == 0 && i > 0)
            {
                tempStr += ",";
            }
        }

        for (int i = tempStr.Length - 1; i >= 0; i--)
        {
            newStr += tempStr[i];
        }

        return newStr;
    }

    public void BuyGoldCoin()
    {
        GameManager.instance.shopManager.BuyGoldCoin(goldCoinPack);
    }

}
