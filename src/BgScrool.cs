/*
 * Unless the game is paused, this spawns a random entry of ScroolObj every createTIme seconds, and
 * count restarts at zero after each spawn.
 */
using UnityEngine;

public class BgScrool : MonoBehaviour {
	public GameObject[] ScroolObj;
	public GameObject MainObj;
	float count;
	public float createTIme;
	public float MainCreateTime;
	float MainCountTime;

	// Update is called once per frame
	void Update () {
		if (PlayerStatus.PauseFlg) {
			return;
		}
		count += Time.deltaTime;

		if(createTIme < count){
			count = 0;
			Debug.Log(count.ToString());
			Instantiate(ScroolObj[Random.Range(0,ScroolObj.Length)]);
		}
		
	}
}
