/*
 * Serializable pair of a coin count and its price for purchase.
 */
using System;

[Serializable]
public class GoldCoinPack
{
    public int GCAmount;
    public int cost;
}
