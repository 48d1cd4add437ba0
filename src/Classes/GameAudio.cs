/*
 * Plays named audio clips loaded from the Resources Audio folder. playSound looks up a clip by
 * name and adds it to a static queue. Update then plays and empties that queue each frame. The
 * name lookup depends on the dictionary that Start fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameAudio : MonoBehaviour {

    //Sounds
    private Dictionary<string, AudioClip> sounds;
    public static GameAudio instance = null;
    private static List<AudioClip> clipsToPlay;

    void Awake()
    {
		instance = this;
		clipsToPlay = new List<AudioClip>();
    }

	void Start () {
	    sounds = new Dictionary<string, AudioClip>();
        foreach (AudioClip c in Resources.LoadAll<AudioClip>("Audio/"))
        {
			// Dictionary.Add throws if two clips share a name.
			sounds.Add(c.name, c);
        }
	}

	void Update () {
	
		if (clipsToPlay.Count > 0) {
			for (int i = clipsToPlay.Count - 1; i >= 0; i--) {
				// Each queued clip plays at the world origin, whatever position was passed to
				// playSound.
				AudioSource.PlayClipAtPoint(clipsToPlay[i], new Vector3(0, 0, 0));
				clipsToPlay.RemoveAt(i);
			}
		}
	
	}
	
	public static void playSound(string name) {
		Vector2 pos;
		if (Camera.main != null && Camera.main.transform != null)
			pos = Camera.main.transform.position;
		else
			pos = new Vector2(0, 0);
		
		playSound(name, pos);
	}

	public static void playSound(string name, Vector2 pos)
    {
        AudioClip clip;
        // A null or unknown name only logs a message and queues nothing.
        if (name == null || !instance.sounds.TryGetValue(name, out clip) || clip == null)
        {
            Debug.Log("nie ma takiego dzwieku: " + name);
        }
        else
        {
			clipsToPlay.Add(clip);
        }
    }
	

}
