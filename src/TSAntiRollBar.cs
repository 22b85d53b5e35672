/*
 * On each physics step, applies the wheels' compression difference times coefficient to them as
 * equal and opposite anti-roll forces.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour {

	public TSSimpleCar_Wheel wheel1;
	public TSSimpleCar_Wheel wheel2;
	public float coefficient = 6000;

	void FixedUpdate () 
	{
		float antiRollForce = (wheel1.compression - wheel2.compression) * coefficient;

		wheel1.AntiRollBarForce = antiRollForce;
		wheel2.AntiRollBarForce = -antiRollForce;

	}
}
