/*
 * Shared game flags that other scripts read and set through the static instance. While
 * canCountMeters is set, meters adds up elapsed seconds.
 */
using UnityEngine;

public class gameControl : MonoBehaviour {
	
	public static gameControl instance;
	
	public Transform spawner, background;
	
	public bool sleepEffect = true,
		hammerCanDrop = false,
		blockHolding = false, 
		canUseFoot = false,
		canCountMeters = false;
	public float meters;

	void Awake() {
		instance = this;
	}
	
	void Update(){
		if (canCountMeters)
			meters += Time.deltaTime;
	}
}
