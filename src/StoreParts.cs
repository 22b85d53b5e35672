using UnityEngine;

/// <summary>
/// A pack of the store: which cars it holds and its localized name.
/// </summary>
public class InfoPack : MonoBehaviour
{
	public InfoCar.PurchasablePack packId;
	public string packNameKey;
}

/// <summary>
/// An icon of the pack grid; a tap shows that car on the spinner.
/// </summary>
public class GUICarId : MonoBehaviour
{
	public int carId;

	void OnClick()
	{
		MySingleton<Manager>.Instance.guiStoreLogic.PutCarSpinner(carId);
	}
}

/// <summary>
/// A day slot of the daily rewards panel: done, today (with the claim button) or tomorrow.
/// </summary>
public class UIDailyRewardSpriteLogic : MonoBehaviour
{
	public GameObject done;
	public GameObject today;
	public GameObject tomorrow;

	public void ShowDone()
	{
		Show(true, false, false);
	}

	public void ShowToday()
	{
		Show(false, true, false);
	}

	public void ShowTomorrow()
	{
		Show(false, false, true);
	}

	public void HideAll()
	{
		Show(false, false, false);
	}

	private void Show(bool showDone, bool showToday, bool showTomorrow)
	{
		NGUITools.SetActive(done, showDone);
		NGUITools.SetActive(today, showToday);
		NGUITools.SetActive(tomorrow, showTomorrow);
	}
}

/// <summary>
/// Keeps a label centred in its parent after its text changes.
/// </summary>
public class UIAutoResizeLabel : MonoBehaviour
{
	public void RecenterInParent()
	{
		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3(0, position.y, position.z);
	}
}

/// <summary>
/// The player's statistics; the car packs bought are kept in the prefs.
/// </summary>
public class Stats
{
	public float metersDrove;

	public int carPacksBought
	{
		get { return SettingsManager.GetCarPacksBought(); }
	}

	public void AddCarPackBought()
	{
		SettingsManager.SetCarPacksBought(carPacksBought + 1);
	}
}

/// <summary>
/// Counts down on the real clock from the first time it is asked, across restarts.
/// </summary>
public class LocalChrono
{
	private const string KEY_CHRONO_START = "keyLocalChronoStart";

	public float GetRemainingUnescaled(float startingTime)
	{
		if (SettingsManager.GetTime(KEY_CHRONO_START).Ticks == 0)
		{
			SettingsManager.SetTime(KEY_CHRONO_START, System.DateTime.UtcNow);
		}
		return startingTime - (float)(System.DateTime.UtcNow - SettingsManager.GetTime(KEY_CHRONO_START)).TotalSeconds;
	}
}
