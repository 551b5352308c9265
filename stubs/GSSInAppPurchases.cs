// Stand-in for the GSS in-app purchase helper: there is no store here. Every purchase answers
// unpaid; only a test's own call may set it to answer paid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseFailed(string sku);
}

public static class GSSInAppPurchases
{
    internal static bool answerPaid;

    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        Console.WriteLine("Purchase asked: " + sku);
        if (answerPaid) listener.PurchaseSuccessful(sku);
        else listener.PurchaseFailed(sku);
    }
}
