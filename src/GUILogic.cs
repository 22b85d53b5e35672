using UnityEngine;
using Unibill;

/// <summary>
/// Base of the game's screens: the enabled screen receives the purchase and video callbacks and
/// can open the store over itself.
/// </summary>
public abstract class GUILogic : MonoBehaviour
{
	private const int STORE_LEVEL = 4;

	public GameObject pnAchievements;

	protected virtual void OnEnable()
	{
		MySingleton<Manager>.Instance.guiLogic = this;
	}

	/// <summary>
	/// Loads the store level over the current one.
	/// </summary>
	public void OpenStore()
	{
		MySingleton<Manager>.Instance.storeInitData.lastSceneLoaded = Application.loadedLevel;
		Application.LoadLevelAdditive(STORE_LEVEL);
	}

	/// <summary>
	/// Closes the store level; the screen underneath gets its UI Root back.
	/// </summary>
	public void ExitStore()
	{
		GUIStoreLogic store = MySingleton<Manager>.Instance.guiStoreLogic;
		MySingleton<Manager>.Instance.guiStoreLogic = null;
		// The spinner cars go with the store level: the next opening loads them again
		MySingleton<Manager>.Instance.alreadyLoaded = false;
		if (store)
		{
			Destroy(store.transform.root.gameObject);
		}
	}

	public virtual void UpdateLocalizeLabels()
	{
	}

	public virtual void PurchasesRestored(bool success)
	{
	}

	public virtual void PurchaseCompleted(PurchaseEvent purchase)
	{
	}

	public virtual void PurchaseCanceled(PurchasableItem item)
	{
	}

	public virtual void PurchaseFailed(PurchasableItem item)
	{
	}

	public virtual void BillerInitialized(UnibillState state)
	{
	}

	public virtual void OnRewardClaimed(RewardItem reward)
	{
	}

	public virtual void OnVideoRewardsFinished(Task task)
	{
	}

	public virtual void OnVideoRewardsAvailabilityChanged(bool isAvailable)
	{
	}
}
