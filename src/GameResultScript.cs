/*
 * Shows the result screen after a run. It compares the run total in PlayerStatus.SocreTotal, set
 * earlier by the score tally, with the stored best. A new best is saved and submitted under the
 * current mode, and both score labels are filled in. Update turns each click into a raycast
 * against named colliders, which restarts, returns to the title, opens more games or posts the
 * score with a screenshot.
 */
using UnityEngine;

public class GameResultScript : MonoBehaviour {
	
	public GameObject BestScore;
	public GameObject NowScore;
	public GameObject NewRecord;
	
	private GameFeatUnity _gameFeat;
	private string imagePath;
	void Start() {
		imagePath = Application.persistentDataPath + "/image.png";
		_gameFeat = new GameFeatUnity();
		// Only a strictly higher total counts as a record, so a tie keeps the old best and hides
		// the new-record label. CrimaxFlg picks both the save key and the index passed to
		// sendScore.
		if(PlayerStatus.SocreTotal > PlayerStatus.bestScore) {
			PlayerStatus.bestScore = PlayerStatus.SocreTotal;
			if(PlayerStatus.CrimaxFlg) {
				PlayerPrefs.SetInt(GameTable.CrimaxDateNew,PlayerStatus.bestScore);
			} else {	
				PlayerPrefs.SetInt(GameTable.GameDateNew,PlayerStatus.bestScore);
			}
			NewRecord.SetActive(true);
			if(PlayerStatus.CrimaxFlg) {
				SceneController.Instance.sendScore(1);
			} else {
				SceneController.Instance.sendScore(0);
			}
		}
		
		else {
			NewRecord.SetActive(false);
		}
		BestScore.GetComponent<TextMesh>().text = PlayerStatus.bestScore.ToString();
		NowScore.GetComponent<TextMesh>().text = PlayerStatus.SocreTotal.ToString();
		
		// Random.Range with int bounds excludes 5, so one of five values hits 0 and the call runs
		// on about one visit in five.
		if(Random.Range(0,5) == 0) {
			AidManager.Instance.callAid();
		}
	}
	
	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)) {
				// Branches match on the hit object's name, so renaming a button in the scene
				// leaves its click doing nothing.
				if(hit.transform.name == "ReturnButton") {
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					if(PlayerStatus.DeviceLangage == "Japanese") {
						Application.LoadLevel("GameMain");
					} else {
						Application.LoadLevel("GameMainEn");
					}
					SoundManager.Instance.PlaySE(0);
				} else if (hit.transform.name == "TitleButton") {
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					if(PlayerStatus.DeviceLangage == "Japanese") {
						Application.LoadLevel("GameTitle");
					} else {
						Application.LoadLevel("GameTitleEn");
					}
					SoundManager.Instance.PlaySE(0);
				}else if (hit.transform.name=="MoreGame") {
					
					_gameFeat.loadGF();
					
				}else if (hit.transform.name=="TwitterButton") {
				
					Application.CaptureScreenshot("image.png");
					if(PlayerStatus.DeviceLangage == "Japanese") {
						SocialConnector.PostMessage(SocialConnector.ServiceType.TWITTER, "邪王真眼は最強にて" + PlayerStatus.SocreTotal + "魔力を出力しました。", "https://play.google.com/store/apps/details?id=jp.lorrono.chuuni&hl=ja",imagePath);
					} else {
						SocialConnector.PostMessage(SocialConnector.ServiceType.TWITTER, PlayerStatus.SocreTotal.ToString() + "scores were recorded by the [JaouShingan]", "https://play.google.com/store/apps/details?id=jp.lorrono.chuuni&hl=ja",imagePath);
					}
				}
			}
		}
	}
}
