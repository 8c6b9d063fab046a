using UnityEngine;

public class CharacterScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnCollisionEnter(Collision other){
		// Any enemy contact ends the run. The flag is what stops projectiles, the gauge and input
		// elsewhere.
		if(other.transform.tag == "Enemy"){
			Debug.Log("GameOver");
			PlayerStatus.GameOverFlg = true;
			Destroy(other.gameObject);
			SoundManager.Instance.PlayBGM(2);
		}
	}
}
