/*
 * Draws a circular gauge of 360 one-degree segments that fills toward PlayerStatus.NowGage and,
 * once full, arms the slow-motion button. SetButton(false) starts slow mode at a fifth of normal
 * speed. Update then drains one segment per tick and ends slow mode when the gauge is empty.
 */
using UnityEngine;

public class GageScript : MonoBehaviour {
	public GameObject Gage;
	GameObject[] GageControll;
	public float MaxGage;

	public int Count;
	public int UpGage ;

	public float time;

	public GameObject SlowButton;
	public GameObject SlowObj;

	// Use this for initialization
	void Start () {

		if(PlayerStatus.CrimaxFlg){
			MaxGage = 5;
		}else{
			MaxGage = 10;
		}

		Count = 0;
		
		GageControll = new GameObject[360];
		for(int a = 0; a < 360; a++){
			GageControll[a] = Instantiate(Gage) as GameObject;
			GageControll[a].transform.parent = transform;		
			GageControll[a].transform.localPosition = new Vector3(0,0,0);
			GageControll[a].transform.localRotation = Quaternion.Euler(0,0,a);
			GageControll[a].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerStatus.PauseFlg) {
			return;
		}
		if(!PlayerStatus.SlowMode){
		if(PlayerStatus.CountGageFlg && !PlayerStatus.SlowButton){
			PlayerStatus.CountGageFlg = false;
			if(PlayerStatus.NowGage >= MaxGage){
				PlayerStatus.NowGage = MaxGage;

				PlayerStatus.SlowButton = true;
				SetButton(true);
				SoundManager.Instance.PlaySE(1);
				while(Count < 360){			
					GageControll[Count].SetActive(true);
					Count++;
				}
			}

				// This is the target segment count: with MaxGage 10 and NowGage 3 it is 108, and
				// the block below reaches it at one segment per frame.
				UpGage = (int)((PlayerStatus.NowGage / MaxGage) * 360);

		}
		
		if(Count < UpGage){

			GageControll[Count].SetActive(true);
			Count++;
		}
		}else{
			time += Time.deltaTime;
			// Ticks use scaled deltaTime, so a full drain of 360 segments spans about SlowTime of
			// game time.
			if(time > PlayerStatus.SlowTime / 360){
				time = 0;
				if(Count>0){
				Count--;
				GageControll[Count].SetActive(false);
			}else{
					PlayerStatus.SlowMode = false;
					Time.timeScale = 1;
					SlowObj.SetActive(false);

				}
			}
		}
	}

	public void ResetGage(){
		Count = 0;
		UpGage = 0;
		for(int a = 0; a < 360; a++){
				GageControll[a].SetActive(false);
		}
	}

	public void SetButton(bool flg){
		if(flg){
			SlowButton.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}else{
			SlowButton.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			SlowObj.SetActive(true);
			PlayerStatus.SlowButton = false;
			PlayerStatus.SlowMode = true;
			PlayerStatus.NowGage = 0;
			UpGage = 0;
			Time.timeScale = 0.2f;
			SlowObj.SetActive(true);
		}
	}

	/// <summary>
	/// This is called by message on game over to empty the gauge and restore normal time.
	/// </summary>
	public void Reset(){
		ResetGage();
		Time.timeScale = 1;
		SlowObj.SetActive(false);
	}
}
