// Stand-in for the traffic system asset (TSSimpleCar_Wheel, TSTrafficAI) and the Mecanim sample's Locomotion.
using UnityEngine;

/// A car wheel: its suspension compression and the anti-roll force applied to it.
public class TSSimpleCar_Wheel : MonoBehaviour
{
	public float compression;
	public float AntiRollBarForce;
}

/// Drives toward targetSpeed: each FixedUpdate it asks the speed and reports steering, brake and throttle.
public class TSTrafficAI : MonoBehaviour
{
	public delegate void OnUpdateAIDelegate(float steering, float brake, float throttle, bool isUpSideDown);
	public delegate void UpdateCarSpeedDelegate(out float carSpeed);

	public OnUpdateAIDelegate OnUpdateAI;
	public UpdateCarSpeedDelegate UpdateCarSpeed;
	public float targetSpeed;
	public float steering;

	void FixedUpdate()
	{
		float speed = 0f;
		if (UpdateCarSpeed != null)
			UpdateCarSpeed(out speed);
		float throttle = Mathf.Clamp01(targetSpeed - speed);
		float brake = Mathf.Clamp01(speed - targetSpeed);
		if (OnUpdateAI != null)
			OnUpdateAI(steering, brake, throttle, false);
	}
}

/// Feeds speed and direction to an animator's "Speed" and "Direction" floats.
public class Locomotion
{
	Animator animator;

	public Locomotion(Animator animator)
	{
		this.animator = animator;
	}

	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed);
		animator.SetFloat("Direction", direction);
	}
}
