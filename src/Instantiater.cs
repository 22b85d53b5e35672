/*
 * Holds the chosen game variant and a menu decoration; Awake has no effect either way.
 */
using UnityEngine;

public class Instantiater : MonoBehaviour {

	public Game currentGame;
	public GameObject menuDecoration;

	public enum Game {
		None,
		ExtremeCarDrivingSimulator,
		ExtremeSUVDrivingSimulator
	}

	void Awake () {
		if (currentGame == Game.None) {
			return;		
		}
	}

}
