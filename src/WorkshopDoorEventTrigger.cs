/*
 * Forwards trigger contacts from objects tagged Car to the parent's WorkshopDoorLogic, along with
 * this trigger's type. A non-paintable car that enters gets a notice instead, while exits are
 * forwarded for every car.
 */
using UnityEngine;

public class WorkshopDoorEventTrigger : MonoBehaviour
{
	public enum WorkshopDoorEventTriggerType
	{
		None,
		OpenDoor,
		CarInside
	}

	public enum TriggerAction
	{
		None,
		Enter,
		Exit,
	}

	public WorkshopDoorEventTriggerType eventTriggerType;
	private WorkshopDoorLogic workshopLogic;
		
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Car")) 
		{
			if(other.GetComponentInParent<InfoCar>().paintable)
			{
				ProcessEvent(TriggerAction.Enter);
			}
			else
			{
				MySingleton<Manager>.Instance.guiGameLogic.ShowCantPaintPanel();
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Car")) 
		{
			ProcessEvent(TriggerAction.Exit);
		}
	}
		
	void Init ()
	{
		if(!workshopLogic)
		{
			// Found lazily on the first event; requires a parent that holds WorkshopDoorLogic.
			workshopLogic = transform.parent.GetComponent<WorkshopDoorLogic>();
		}
	}
		
	private void ProcessEvent (TriggerAction triggerAction)
	{
		Init();
		workshopLogic.ProcessEvent(triggerAction, eventTriggerType);
	}
}
