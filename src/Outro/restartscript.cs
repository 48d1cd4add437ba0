using UnityEngine;

/*
	zwyczajnie ten skrypt służy do wywoływania LoadLevel
	sceny gameplay
*/

public class restartscript : MonoBehaviour {
	void Start () {
		Application.LoadLevel("gameplay");
	}

	void Update () {
	}
}
