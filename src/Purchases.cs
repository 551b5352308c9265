/*
 * Connects purchase and rewarded-video callbacks to the game. A successful ad-removal purchase
 * stores IS_INAPP and hides the menu's purchase button, and a completed rewarded video hands
 * control to the game-over panel's continue flow.
 */
using UnityEngine;

public class Purchases : MonoBehaviour, IGSSInAppPurchases
{
    bool purchaseSuccess = false;
    void Start()
    {
        // Subscribed once at start; the handler reaches the panel through the lazily found
        // GameoverPanel.Instance.
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
    }

    void Update()
    {
    }
    public void purchaseIAppItem()
    {
        GSSInAppPurchases.PurchaseItem("com.welteren.games.snake.color.removeads", this);
    }

    public void PurchaseSuccessful(string sku)
    {
        purchaseSuccess = true;
        // purchaseSuccess is set for any SKU, but only this one turns ads off.
        if (sku == "com.welteren.games.snake.color.removeads")
        {
            MyUtils.SetBool(MyConstants.IS_INAPP, true);
            MainMenu.Instance.inAppGO.SetActive(false);
        }
        Debug.Log("Purchase Success with SKU::" + sku);
    }

    public void PurchaseFailed(string sku)
    {
        Debug.Log("Purchase Cancelled with SKU::" + sku);
    }

    public void showRewardedVideo()
    {
        ConsoliGSSUtills.showRewardedVideo();
    }

    public void onRewardedVideoAdCompleted()
    {
        GameoverPanel.Instance.RewardedVideoComplete();
        Debug.Log("Rewarded Video Ad Shown...User shall be reawarded Here.");
    }
}
