/*
 * Runs the opening scene. It records the device language, which later scenes use to pick their
 * Japanese or En variants, logs in, creates the AppCCloud and GameFeatUnity objects, and tweens
 * RikkaPause for two seconds before loading the title.
 */
using UnityEngine;

public class StartSceneScript : MonoBehaviour {

	private GameFeatUnity _gameFeat;
	private bool tapFlg;
	private int score;
	public GameObject RikkaPause;
	private AppCCloud appCCloud;
	void Awake(){

	}
	void Start () {
		tapFlg = false;
		score = PlayerPrefs.GetInt(GameTable.GameDateOld);
		PlayerStatus.DeviceLangage = Application.systemLanguage.ToString();
		SceneController.Instance.LogIn(0);
		appCCloud = new AppCCloud().On(AppCCloud.API.ACTIVEUSER).Start();
		_gameFeat = new GameFeatUnity();
		_gameFeat.setActivity(true , true , true);
		iTween.MoveTo(RikkaPause,iTween.Hash("y",-2,"time",2,"oncomplete","SceneLoad",
		                                     "oncompletetarget",gameObject));

	}

	void Update () {
		// A press followed by a release skips the wait and loads the title scene at once.
		if (Input.GetMouseButtonDown (0)) {
			tapFlg = true;
		}else if(Input.GetMouseButtonUp(0) && tapFlg){
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
			Handheld.StartActivityIndicator();
			if(PlayerStatus.DeviceLangage == "Japanese"){
				Application.LoadLevel ("GameTitle");
			}
			else{
				Application.LoadLevel ("GameTitleEn");
			}
		}	
	}
	/// <summary>
	/// The iTween oncomplete callback invokes this when the two-second tween ends.
	/// </summary>
	void SceneLoad(){
		Debug.Log("End");
		if(PlayerStatus.DeviceLangage == "Japanese"){
			Application.LoadLevel ("GameTitle");
		}
		else{
			Application.LoadLevel ("GameTitleEn");
		}
	}

}
