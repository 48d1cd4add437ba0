using UnityEngine;
using System.Collections.Generic;


public class spawnerScript : MonoBehaviour {
	private static spawnerScript instance; 			// singleton
	public GameObject[] enemiesPrefabs;				// referencje do wszystkich prefabów z wrogami
	public GameObject explosionPrefab;				// referencja do animacji wybuchu
	private Dictionary<string, GameObject> enemiesNamesToPrefabs;	// słownik pomocniczy
	
	void Awake() {
		// wyłącza od razu ten animator
		// (później go włącza)
		GetComponent<Animator>().enabled = false;
		
		instance = this; // singleton
		
		enemiesNamesToPrefabs = new Dictionary<string, GameObject>();
		
		// wypełnia słownik nazw do prefabów
		for(int i = 0; i < enemiesPrefabs.Length; i++) 
			enemiesNamesToPrefabs.Add(enemiesPrefabs[i].name, enemiesPrefabs[i]);
	}
	
	// animator wywołuje tę funkcje
	// parametrem jest string z nazwami przeciwników oddzielonymi przecinkami
	public void Spawn(string info) {
		// Split does not trim, so names must be separated by commas alone; "blob, bark" would look
		// up " bark".
		string[] splat = info.Split(',');
		
		// dla każdego opisu w parametrze (może być, np. 'blob,bark')
		foreach(string whatName in splat) {
			// Throws KeyNotFoundException if a name matches no prefab name exactly.
			Transform h = (Instantiate(enemiesNamesToPrefabs[whatName]) as GameObject).transform;
			h.position = new Vector2(
				Random.Range(GameCamera.left.x, GameCamera.right.x), 	// lewo-prawo
				GameCamera.top.y + h.renderer.bounds.size.y				// góra-dół
			);
			h.GetComponent<enemyScript>().RememberFirst();
		}
	}
	
	// wywołuje wybuch w miejscu przekazanym parametrem
	public static void Explode(Vector2 where) {
		Instantiate(instance.explosionPrefab, where, new Quaternion());
	}
}
