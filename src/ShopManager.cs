using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public int goldCoins;

    // The coins are added only when the store answers that the pack is paid for.
    public void BuyGoldCoin(GoldCoinPack goldCoinPack)
    {
        if (Billing.Purchase(goldCoinPack.cost))
        {
            goldCoins += goldCoinPack.GCAmount;
        }
    }
}
