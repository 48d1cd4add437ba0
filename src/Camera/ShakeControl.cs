/*
 * Sums the offsets of every active CameraShake each frame and applies that sum as this object's
 * local position and z rotation. Shakes are queued through the static Shake overloads, which act
 * on the single instance set in Awake, so they must not be called before Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShakeControl : MonoBehaviour {
	private static ShakeControl instance;
	
	private List<CameraShake> shakes;
	private Vector2 positionOffsetSum;
	private float angleOffsetSum;
	
	void Awake(){
		instance = this;
		shakes = new List<CameraShake>();
	}
	
	void Update(){
		positionOffsetSum = new Vector2(0, 0);
		angleOffsetSum = 0;
		
		CameraShake shake;
		// Goes backwards so that RemoveAt on an ended shake does not skip the next element.
		for (int i=shakes.Count-1; i>=0; i--) {
			shake = shakes[i];
		
			if (shake.HasEnded()) {
				shakes.RemoveAt(i);
				continue;
			}
			
			shake.UpdateShake();
			positionOffsetSum += shake.positionOffset;
			angleOffsetSum += shake.angleOffset;
			
		}
		
		transform.localPosition = positionOffsetSum;
		transform.localRotation = Quaternion.Euler(0, 0, angleOffsetSum);
	}
	
	public static void Shake(CameraShake newShake) {
		Shake(newShake, false, false);
	}
	
	public static void Shake(CameraShake newShake, bool removeType) {
		Shake(newShake, removeType, false);
	}
	
	/// <summary>
	/// removeAll wins over removeType, and the new shake is added in every case.
	/// </summary>
	public static void Shake(CameraShake newShake, bool removeType, bool removeAll) {
		if (removeAll)
			instance.shakes.Clear();
		
		else if (removeType)
			for (int i=instance.shakes.Count-1; i>=0; i--)
				if (instance.shakes[i].GetType() == newShake.GetType())
					instance.shakes.RemoveAt(i);
			
		
		instance.shakes.Add(newShake);
	}
	
}
