using UnityEngine;

public class introScript : MonoBehaviour {
	public static introScript instance;
	public GameObject theBird;		// referencja do obiektu ptaka (prefab)

	public Transform troneRoom;
	public Transform heroComes;
	public Transform platform;
	public Transform platformOver;
	
	void Awake() {
		instance = this;			// zmienna wskazuje tę instancję => singleton
	}
	
	void Update() {
		// jeśli naciśnięto Enter
		if(Input.GetKeyDown(KeyCode.Return)) {
			FinishIntro();
		}
	}
	
	void FinishIntro() {
		// wyłącza animator, czyli właściwie cały intro
		GetComponent<Animator>().enabled = false;
		
		// spawner włącza swój animator
		gameControl.instance.spawner.GetComponent<Animator>().enabled = true;
		
		// odblokowuje niektóre funkcjonalności gry
		Unblock("canUseFoot"); 		// odblokowuje porażanie nóżką (gameControl.canUseFoot = true)
		Unblock("hammerCanDrop"); 	// odblokowuje spadanie młotków (gameControl.hammerCanDrop = true)
		Unblock("canCountMeters");	// odblokowuje liczenie metrów (gameControl.canCountMeters = true)
		
		// oraz włącza od razu muzykę
		gameControl.instance.transform.GetComponent<AudioSource>().volume = 1f;
		gameControl.instance.transform.GetComponent<AudioSource>().Play();
		
		// pozbywa się intro
		Destroy(gameObject);
	}

	
	void PlaySound(string name) {
		GameAudio.playSound(name);
	}
	
	// tworzy prefaba z ptakiem
	void SpawnTheBird() {
		Instantiate(theBird, new Vector3(0f, GameCamera.top.y - 1f, 0f), new Quaternion());
	}
	
	void Unblock(string what) {
		if(what == "canUseFoot") {
			gameControl.instance.canUseFoot = true;
		} else if(what == "hammerCanDrop") {
			gameControl.instance.hammerCanDrop = true;
		} else if(what == "canCountMeters") {
			gameControl.instance.canCountMeters = true;
		}
	}
}
