// Stand-in for the app store's in-app billing: no store is reached and a purchase answers unpaid.
public static class Billing
{
    // Set only by the tests.
    internal static bool paid;

    public static bool Purchase(int cost)
    {
        return paid;
    }
}
