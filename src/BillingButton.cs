/*
 * Handles a store button click. For the starter pack it first reports to analytics which UI
 * surface was open. Then, unless the button is locked, it shows an interstitial ad, opens a
 * loading panel and starts a purchase through the shared Manager. Clicking the mini pack locks the
 * button for 45 seconds through flag and the Press coroutine, which swaps a label's text and
 * restores it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BillingButton : MonoBehaviour {
	public BillingManager.InAppProduct product;

    /// <summary>
    /// 1 lets clicks start a purchase; 2 blocks them until Press sets it back to 1.
    /// </summary>
    private int flag = 1;
	
	public void OnClick()
	{
        Debug.Log("mdza:" + flag);
			string _productId = MySingleton<Manager>.Instance.billingManager.GetProductId(product);
				if(product == BillingManager.InAppProduct.StarterPack)
				{
					string typeOpen = string.Empty;
					// The popup check takes priority over the door check when both are set.
					if(MySingleton<Manager>.Instance.starterPackPanelIsActive)
					{
						typeOpen = "store_popup";
					}
					else if(MySingleton<Manager>.Instance.starterPackDoorActive)
					{
						typeOpen = "door_animation";
					}
					else
					{
						typeOpen = "store_scroll";
					}
					ManagerAnalytics.instance.FireIAPClicked("starter_pack", typeOpen);
				}
				// Analytics still fires while the button is locked; only the ad and purchase path
				// is skipped.
				if (flag == 1) { 
				Debug.Log("dravobexBillingButton:"+_productId);
            MyAdsManager.Instance.ShowAd(MyAdsTypes.interstitial, "mediacoin");
				InitPurchase(_productId);
            if (_productId == MultigameResources.MINI_PACK_ID_GAME_0)
            {
                flag = 2;
                GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/MiniPack/btClaim/Label").gameObject.GetComponent<UILabel>().text = "稍后领取";
                StartCoroutine(Press());
            }
        }
    }
	private void InitPurchase(string productId)
	{
		// The panel is stored on the Manager so other code can find and close it once the purchase
		// finishes.
		MySingleton<Manager>.Instance.currentLoadingPurchasePanel = Instantiate(MySingleton<Manager>.Instance.pnLoadingPurchase) as GameObject;		
		MySingleton<Manager>.Instance.unibill.InitiatePurchase(productId);	
	}
    IEnumerator Press()
    {
        Debug.Log("dravobex:Press()");
        yield return new WaitForSeconds(45);
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/MiniPack/btClaim/Label").gameObject.GetComponent<UILabel>().text = "看视频领取";
        flag = 1;

    }
}
