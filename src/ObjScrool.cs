using UnityEngine;

public class ObjScrool : MonoBehaviour {
	public float speed;
	// Use this for initialization
	void Start () {
		// speed is the duration in seconds; iTween calls ScroolEnd by name when done.
		iTween.MoveTo(this.gameObject, iTween.Hash("y",-10,"z", 0, "time", speed,"oncomplete","ScroolEnd", "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void ScroolEnd() {
		Destroy(this.gameObject);
	}
}
