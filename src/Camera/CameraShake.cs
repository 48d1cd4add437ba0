/*
 * Camera shake effects that each frame count down their duration by Time.deltaTime and set an
 * angle or position offset for a caller to read. The base class holds the offsets and the
 * remaining time, and HasEnded turns true once duration reaches zero or below. SimpleShake jitters
 * the position randomly, RotationShake jitters the angle, and DirectionShake slides the position
 * out toward a destination and back. The offsets only change while UpdateShake is called once per
 * frame.
 */
using UnityEngine;

public class CameraShake
{
	public float angleOffset;
	public float scaleOffset;
	public float duration;
	public Vector2 positionOffset = new Vector2(0,0);

	public virtual void UpdateShake() {

	}

	public bool HasEnded() {
		return duration <= 0;
	}
}

public class SimpleShake : CameraShake {

	float power, powerOffset;
	bool decreasingPower;

	public SimpleShake(float power, float duration, bool decreasingPower) {
		this.power = power;
		this.duration = duration;
		this.decreasingPower = decreasingPower;

		// Loss of power per second, so with decreasingPower the power reaches zero just as
		// duration runs out; e.g. power 0.8 over 0.2 s drops by 4 per second.
		this.powerOffset = power / duration;
	}

	public override void UpdateShake ()
	{
		duration -= Time.deltaTime;

		if (decreasingPower)
			power -= powerOffset * Time.deltaTime;

		// While the game is paused the delta is zero, so the last random offset is kept instead of
		// a new one being picked every paused frame.
		if (Time.deltaTime > 0) {
			positionOffset = Random.insideUnitCircle * power;

		}
	}

}

public class RotationShake : CameraShake {
	
	float power, powerOffset;
	bool decreasingPower;
	
	public RotationShake(float power, float duration, bool decreasingPower) {
		this.power = power;
		this.duration = duration;
		this.decreasingPower = decreasingPower;
		
		this.powerOffset = power / duration;
	}
	
	public override void UpdateShake ()
	{
		duration -= Time.deltaTime;
		
		if (decreasingPower)
			power -= powerOffset * Time.deltaTime;
		
		if (Time.deltaTime > 0) {
			angleOffset = Random.Range(-power / 2, power / 2);
		}
	}
	
}

public class DirectionShake : CameraShake {
	
	Vector2 offsetTo, offsetFrom;
	float durationTo;
	bool reached;
	
	public DirectionShake(Vector2 destination, float durationTo, float durationFrom) {
		this.durationTo = durationTo;
		duration = durationTo + durationFrom;

		// Per-second steps: the offset travels to destination over durationTo, then the same
		// distance back over durationFrom; e.g. destination (2,0) over 0.5 s moves by (4,0) per
		// second.
		this.offsetTo = destination / durationTo;
		this.offsetFrom = -destination / durationFrom;
	}
	
	public override void UpdateShake ()
	{
		duration -= Time.deltaTime;
		if (!reached) {
			positionOffset += offsetTo * Time.deltaTime;
			durationTo -= Time.deltaTime;
			if (durationTo <= 0)
				reached = true;
		} else
			positionOffset += offsetFrom * Time.deltaTime;
	}
	
}
