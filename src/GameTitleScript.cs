/*
 * Runs the title screen. Start finds the banner by object name, starts the title music, resets
 * volume levels and shows the banner. Each click then raycasts from the mouse and acts on the
 * named object it hits, either loading the main scene in one of two modes or opening the ranking
 * login.
 */
using UnityEngine;
using NendUnityPlugin.AD;

public class GameTitleScript : MonoBehaviour {
	
	private GameFeatUnity _gameFeat;
	private int banertype;
	NendAdBanner nendAdBanner;
	
	void Start() {
		nendAdBanner = GameObject.Find("NendAdBaner").GetComponent<NendAdBanner>();
		SoundManager.Instance.PlayBGM(0);
		SoundManager.Instance.volume.Init();
		nendAdBanner.Show();
		
		_gameFeat = new GameFeatUnity();
	}
	
	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			
			if(Physics.Raycast(ray,out hit)) {
				if(hit.transform.name == "Start") {
					SoundManager.Instance.PlaySE(0);
					nendAdBanner.Hide();
					// CrimaxFlg is static and outlives the scene load, so PlayerStatus.Start reads
					// it to choose which saved best score to load, and GameResultScript uses it to
					// choose where to save.
					PlayerStatus.CrimaxFlg = false;
					if(PlayerStatus.DeviceLangage == "Japanese") {
						Application.LoadLevel("GameMain");
					} else {
						Application.LoadLevel("GameMainEn");
					}
					
				} else if (hit.transform.name == "Ranking") {
					Debug.Log(GameTable.GameEndresId);
					SceneController.Instance.LogIn(1);
					SoundManager.Instance.PlaySE(0);
				} else if (hit.transform.name == "NightMare") {
					nendAdBanner.Hide();
					SoundManager.Instance.PlaySE(0);
					PlayerStatus.CrimaxFlg = true;
					if(PlayerStatus.DeviceLangage == "Japanese") {
						Application.LoadLevel("GameMain");
					} else {
						Application.LoadLevel("GameMainEn");
					}
				}
			}
		}
	}
}
