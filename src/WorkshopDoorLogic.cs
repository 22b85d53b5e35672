/*
 * Drives the workshop door from two trigger zones. An OpenDoor zone opens the door on entry and
 * closes it on exit. A CarInside zone closes it on entry and schedules GoToWorkshop, then reopens
 * it on exit.
 */
using UnityEngine;

public class WorkshopDoorLogic : MonoBehaviour {

	public const float DELAY_FOR_GO_TO_WORKSHOP = 0.0f;
	private const string boolOpen = "Open";

	public Transform spawnPoint;
	public Animator doorAnimator;

	/// <summary>
	/// Hashed once for all instances, so SetBool and GetBool skip the string lookup.
	/// </summary>
	private static int hashBoolOpen = Animator.StringToHash(boolOpen);

	public void ProcessEvent (WorkshopDoorEventTrigger.TriggerAction triggerAction, WorkshopDoorEventTrigger.WorkshopDoorEventTriggerType workshopEvenTrigger)
	{
		if(workshopEvenTrigger == WorkshopDoorEventTrigger.WorkshopDoorEventTriggerType.OpenDoor)
		{
			if(triggerAction == WorkshopDoorEventTrigger.TriggerAction.Enter)
			{
				doorAnimator.SetBool(hashBoolOpen, true );
			}
			else if(triggerAction == WorkshopDoorEventTrigger.TriggerAction.Exit)
			{
				doorAnimator.SetBool(hashBoolOpen, false );
			}
		}
		else if(workshopEvenTrigger == WorkshopDoorEventTrigger.WorkshopDoorEventTriggerType.CarInside)
		{
			if(triggerAction == WorkshopDoorEventTrigger.TriggerAction.Enter)
			{
				doorAnimator.SetBool (hashBoolOpen, false);
				Invoke ("GoToWorkshop", DELAY_FOR_GO_TO_WORKSHOP);
			}
			else if(triggerAction == WorkshopDoorEventTrigger.TriggerAction.Exit)
			{
				doorAnimator.SetBool (hashBoolOpen, true);
			}
		}
	}

	void GoToWorkshop ()
	{
		// In checkpoint mode, the active checkpoint index is stored before the scene changes.
		if(MySingleton<Manager>.Instance.gameMode == Manager.GameMode.Checkpoint)
		{
			MySingleton<Manager>.Instance.currentCheckPoint = MySingleton<Manager>.Instance.gameLogic.checkPointPrefab.GetComponent<CheckpointLogic>().actualIndex;
		}
		MySingleton<Manager>.Instance.gameLogic.GoToWorkshop(gameObject.GetComponent<InfoWorkshop>());
	}

	public bool GetStatusBoolOpen ()
	{
		// Reports the Animator parameter, not whether the door animation has finished.
		return doorAnimator.GetBool(hashBoolOpen);
	}
}
