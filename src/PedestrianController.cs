/*
 * Drives a walking Animator from traffic-AI car controls. Start hooks the AI's callbacks,
 * OnAIUpdate turns throttle minus brake, clamped to 0..1, into speed, and Update passes that speed
 * with steering times 45 to Locomotion. For example, throttle 0.8, brake 0.3 and steering -1 give
 * speed 0.5 and angle -45.
 */
using UnityEngine;

public class PedestrianController : MonoBehaviour 
{
	protected Animator animator;
	
	private float speed;
	public float direction;
	
	private Locomotion locomotion;
	
	private Rigidbody body;

	void Start () 
	{
		body = GetComponent<Rigidbody>();
		animator = GetComponent<Animator>();
		locomotion = new Locomotion(animator);
		TSTrafficAI trafficAI = GetComponent<TSTrafficAI>();
		trafficAI.OnUpdateAI = OnAIUpdate;
		trafficAI.UpdateCarSpeed = UpdateSpeed;
	}

	void UpdateSpeed (out float carSpeed)
	{
		// Reports the velocity along the walker's own forward axis as the car speed the AI expects.
		carSpeed = transform.InverseTransformDirection(body.velocity).z;
	}
	
	void OnAIUpdate (float steering, float brake, float throttle, bool isUpSideDown)
	{
		speed = Mathf.Clamp01(throttle - brake);
		direction = steering;
	}	
		
	void Update () 
	{
		if(animator)
		{
			if(body.constraints != RigidbodyConstraints.FreezeRotation)
			{
				body.constraints = RigidbodyConstraints.FreezeRotation;
			}
			locomotion.Do(speed, 45 * direction );
		}
	}
}
