using UnityEngine;

public class outroScript : MonoBehaviour {
	public static outroScript instance;	// singleton
	public Transform hero; 				// gracz
	public Sprite heroDeadSprite; 		// gracz umierajacy
	public Transform dymek;
	
	public bool started = false;

	void Awake() {
		instance = this;
		// przesuwa obiekt outro poza ekran
		transform.position = new Vector3(400f, 0.0f, 0.0f);
	}
	
	void Update() {
		if(started) {
			// odejmuje metry w czasie
			gameControl.instance.meters -= Time.deltaTime * 6 * Mathf.Max(1, Mathf.RoundToInt(gameControl.instance.meters) / 10);
			
			// zabezpiecza licznik przed zejściem 'na minus'
			if(gameControl.instance.meters < 0f) {
				gameControl.instance.meters = 0f;
			}
			
			// ustawia pozycje bohatera względem dołu ekranu i pozostałych metrów
			hero.position = new Vector3(0, GameCamera.bottom.y + 2f + gameControl.instance.meters, 0f);
			
			// jeżeli wszystkie metry zostały odjęte
			if(gameControl.instance.meters == 0f) {
				// zmienia bohaterowi sprite na martwego
				hero.GetComponent<SpriteRenderer>().sprite = heroDeadSprite;
				// oraz puszcza dźwięk krzyku
				GameAudio.playSound("krzyk bohatera");
				
				// włącza renderowanie dymka
				dymek.renderer.enabled = true;
				
				started = false;
			}
		}
		
		// jeśli naciśnięto myszke i dymek jest widoczny, ładuje restart
		if(dymek.renderer.enabled && Input.GetMouseButtonDown(0)) {
			Application.LoadLevel("restart");
		}
	}
	
	void OnGUI() {
		if(started) {
			GUIStyle style = new GUIStyle();
			style.fontSize = 30;
			style.normal.textColor = Color.white;
			
			GUI.Label(
				new Rect(
					Camera.main.pixelRect.center.x - 100,
					Camera.main.pixelRect.center.y,
					400, 200),
				Mathf.Round(gameControl.instance.meters) + " metrów",
				style);
		}
	}
	
	public void StartOutro() {
		// przesuwa obiekt outro z powrotem na ekran
		transform.position = new Vector3(0, 0, 0);
		gameControl.instance.canCountMeters = false; // stop counting 'metry'
		
		footControl.instance.transform.position = new Vector3(1000f, 0, 0); // wyjeżdża porażaniem nóżki z ekranu
	
		started = true;
	}
}
