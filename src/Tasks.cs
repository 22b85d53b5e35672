using UnityEngine;

/// <summary>
/// The tasks the player can complete for a reward.
/// </summary>
public class TaskManager
{
	public enum TaskId
	{
		DailyReward,
		WatchVideoForCredits,
		WatchVideoForPaintjob
	}

	public Task taskDaily;
	public Task taskWatchVideoForCredits;

	public TaskManager()
	{
		taskDaily = InitTaskDaily();
	}

	public Task InitTaskDaily()
	{
		return new Task(TaskId.DailyReward.ToString(), null);
	}
}

/// <summary>
/// A task with its reward, complete once the player has done it.
/// </summary>
public class Task
{
	public string id;
	public RewardItem reward;
	private bool complete;

	public Task(string id, RewardItem reward)
	{
		this.id = id;
		this.reward = reward;
	}

	public bool IsComplete()
	{
		return complete;
	}

	public void Complete()
	{
		complete = true;
	}

	public void Reset()
	{
		complete = false;
	}
}

public abstract class RewardItem
{
	public int rewardAmount;

	public abstract void GiveReward();
}

/// <summary>
/// Credits added to the wallet.
/// </summary>
public class RewardCredit : RewardItem
{
	public RewardCredit(int amount)
	{
		rewardAmount = amount;
	}

	/// <summary>
	/// Credits the wallet and tells the registered screen, which shows the new balance.
	/// </summary>
	public override void GiveReward()
	{
		Unibiller.CreditBalance("credits", rewardAmount);
		if (MySingleton<Manager>.Instance.guiLogic)
		{
			MySingleton<Manager>.Instance.guiLogic.OnRewardClaimed(this);
		}
	}
}

/// <summary>
/// The picked paint applied in the workshop free of charge.
/// </summary>
public class RewardPaintjob : RewardItem
{
	public override void GiveReward()
	{
		GUIWorkshopLogic workshop = MySingleton<Manager>.Instance.guiWorkshopLogic;
		workshop.SaveColor();
		workshop.BackToDriving();
	}
}

/// <summary>
/// Holds the game's ad controllers.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public HeyzapController heyzapController;

	void Awake()
	{
		heyzapController = NGUITools.AddMissingComponent<HeyzapController>(gameObject);
	}
}

/// <summary>
/// Rewarded videos: shows one for a task, completes the task when it is watched to the end and
/// tells the screen.
/// </summary>
public class HeyzapController : MonoBehaviour
{
	public bool currentVideoAvailableStatus;
	private Task currentTask;

	void OnEnable()
	{
		RewardedVideoAds.OnAvailabilityChanged += OnAvailabilityChanged;
		RewardedVideoAds.OnVideoFinished += OnVideoFinished;
	}

	void OnDisable()
	{
		RewardedVideoAds.OnAvailabilityChanged -= OnAvailabilityChanged;
		RewardedVideoAds.OnVideoFinished -= OnVideoFinished;
	}

	public bool IsVideoRewardAvailable()
	{
		return RewardedVideoAds.IsAvailable();
	}

	public void ShowVideoReward(Task task)
	{
		currentTask = task;
		RewardedVideoAds.Show(task.id);
	}

	private void OnVideoFinished(bool watched)
	{
		if (watched)
		{
			currentTask.Complete();
		}
		if (MySingleton<Manager>.Instance.guiLogic)
		{
			MySingleton<Manager>.Instance.guiLogic.OnVideoRewardsFinished(currentTask);
		}
	}

	private void OnAvailabilityChanged(bool isAvailable)
	{
		currentVideoAvailableStatus = isAvailable;
		if (MySingleton<Manager>.Instance.guiLogic)
		{
			MySingleton<Manager>.Instance.guiLogic.OnVideoRewardsAvailabilityChanged(isAvailable);
		}
	}
}
