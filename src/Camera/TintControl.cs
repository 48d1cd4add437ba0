/*
 * Full-screen color tint, drawn in OnGUI as a one-pixel texture stretched over the screen. Awake
 * sets a single static instance, which the static SetColor and StartFade calls reach. StartFade
 * sets a start color, a target and a per-second color step. Update moves the tint by that step
 * each frame until it lands on the target, then runs the optional finish callback once and clears
 * it. On start, the tint fades from startingColor to transparent over half a second.
 */
using UnityEngine;
using System;

public class TintControl : MonoBehaviour {
	private static TintControl instance;
	
	private Texture2D tintTexture;
	private GUIStyle tintStyle;
	private Rect tintRect;
	
	private Color tintColor;
	private Color destColor;
	private Color deltaColor;
	private Action onFadeFinish;
	
	public Color startingColor = new Color(0, 0, 0, 0);
	public int GUIDepth = -1000;
	
	void Awake(){
		instance = this;
		
		tintTexture = new Texture2D(1, 1);
		tintTexture.filterMode = FilterMode.Point;
		tintStyle = new GUIStyle();
		tintStyle.normal.background = tintTexture;
		// The rect overhangs each screen edge by 10 pixels. It is sized once here, so later screen
		// size changes are not followed.
		tintRect = new Rect(-10, -10, Screen.width+20, Screen.height+20);
		
		tintColor = startingColor;
		destColor = startingColor;
		deltaColor = new Color(0, 0, 0, 0);
		onFadeFinish = null;
		
		SetColor(tintColor);
		StartFade(new Color(0, 0, 0, 0), 0.5f);
	}
	
	void Update(){
		
		if (destColor != tintColor) {
			Color dif = tintColor - destColor;
			
			// Snaps to the target once the distance left, summed over the four channels, is
			// smaller than one frame's step; e.g. 0.05 left with a 0.1 step goes straight to
			// destColor rather than overshooting.
			if (Mathf.Abs(dif.r) + Mathf.Abs(dif.g) + Mathf.Abs(dif.b) + Mathf.Abs(dif.a) <
				Time.deltaTime * (Mathf.Abs(deltaColor.r) + Mathf.Abs(deltaColor.g) + Mathf.Abs(deltaColor.b) + Mathf.Abs(deltaColor.a))
				) {
			
			//Complete fade, cause time is running out
				SetColor(destColor);
				if (onFadeFinish != null) {
					onFadeFinish();
					onFadeFinish = null;
				}
					
				
				
			} else {
			
			//Partial fade
				SetColor(tintColor + deltaColor * Time.deltaTime);
				
				
			}
			
		}
		
	}
	
	void OnGUI(){
		
		// Nothing is drawn while the tint is fully transparent.
		if (tintColor.a > 0) {
			GUI.depth = GUIDepth;
			GUI.Label(tintRect, tintTexture, tintStyle);
		}
		
	}
	
	public static void SetColor(Color c) {
		instance.tintColor = c;
		instance.tintTexture.SetPixel(0, 0, c);
		instance.tintTexture.Apply();
	}
	
	public static void StartFade(Color targetColor, float duration) {
		StartFade(instance.tintColor, targetColor, duration, null);
	}
	
	public static void StartFade(Color baseColor, Color targetColor, float duration) {
		StartFade(baseColor, targetColor, duration, null);
	}
	
	public static void StartFade(Color targetColor, float duration, Action onFadeFinish) {
		StartFade(instance.tintColor, targetColor, duration, onFadeFinish);
	}
	
	public static void StartFade(Color baseColor, Color targetColor, float duration, Action onFadeFinish) {
		SetColor(baseColor);
		instance.destColor = targetColor;
		// Change per second; a fade from alpha 0 to 0.5 in 0.1 s gives an alpha step of 5.
		instance.deltaColor = (targetColor - baseColor) / duration;
		instance.onFadeFinish = onFadeFinish;
	}
	
}
