/*
 * Runs a round: it reads taps on named buttons and swipes, moves the player between three columns
 * or into short jumps with iTween, and spawns attacks at a rate that speeds up. Shared
 * PlayerStatus flags carry the pause, game-over and language state, and the gauge is driven
 * through SendMessage. A move that arrives while a tween runs is queued and retried each frame.
 */
using UnityEngine;

public class GameMainScript : MonoBehaviour {

	private Vector2 TapPosition;
	private Vector2 TapdPosition;
	public GameObject Player;

	public float Speed;

	int xline;
	int yline;
	bool moveFlgX;
	bool moveFlgY;

	int nextmoveX;
	int nextmoveY;

	public float AttackTime;
	float NowTime;
	public GameObject AttackObj;

	/// <summary>
	/// This counts the attacks spawned so far; every tenth spawn shortens AttackTime.
	/// </summary>
	public int count;

	public GameObject GageObj;
	public GameObject Pause;
	public GameObject ResultPanel;

	bool resultFlg;
	bool SceneChangeFlg;
	bool NextStepFlg;

	public bool PauseFlg;

	public bool TapFlg;

	private GameFeatUnity _gameFeat;
	private int banertype;
	// Use this for initialization
	void Start () {
		if(PlayerStatus.CrimaxFlg){
			AttackTime = 2;
		}else{
			AttackTime = 2;
		}

		_gameFeat = new GameFeatUnity();
		TapFlg = false;
		SceneChangeFlg = false;
		resultFlg = false;
		xline = 0;
		NowTime = 0;
		NextStepFlg = false;
		SoundManager.Instance.PlayBGM(1);

	}
	
	// Update is called once per frame
	void Update () {

		if(!resultFlg && PlayerStatus.GameOverFlg){
			resultFlg = true;
			GageObj.SendMessage("Reset");
			ResultPanel.SetActive(true);
		}

		// Before game over, a tap is routed by the name of the object hit, and any other tap
		// starts a swipe. After game over, a tap only sets SceneChangeFlg.
		if(Input.GetMouseButtonDown(0)){
			if(!PlayerStatus.GameOverFlg){

				var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
					if(Physics.Raycast(ray,out hit)){
						if(hit.transform.name == "SlowButton"){
							if(PlayerStatus.SlowButton){
								GageObj.SendMessage("SetButton",false);
								SoundManager.Instance.PlaySE(2);
							}
						}else if(hit.transform.name == "PauseButton"){
							
							PlayerStatus.PauseFlg = true;
							Pause.SetActive(true);
							SoundManager.Instance.PlaySE(0);
							iTween.Pause();
							

						}else if(hit.transform.name == "Return"){
							SoundManager.Instance.PlaySE(0);
							iTween.Stop();
							Time.timeScale = 1;
							Handheld.StartActivityIndicator();
							if(PlayerStatus.DeviceLangage == "Japanese"){
								Application.LoadLevel("GameMain");
							}else{
								Application.LoadLevel("GameMainEn");
							}
						}else if(hit.transform.name == "Title"){
							SoundManager.Instance.PlaySE(0);
							iTween.Stop();
							Time.timeScale = 1;
							Handheld.StartActivityIndicator();
							if(PlayerStatus.DeviceLangage == "Japanese"){
								Application.LoadLevel("GameTitle");
							}else{
								Application.LoadLevel("GameTitleEn");
							}
						}else if(hit.transform.name == "Back"){
							SoundManager.Instance.PlaySE(0);
							PlayerStatus.PauseFlg = false;
							Pause.SetActive(false);
							iTween.Resume();
						}
						else if(hit.transform.name == "PauseBack"){
							// A tap on the pause backdrop is swallowed and ends this frame's
							// Update.
							return;
						}else{
						TapFlg = true;
						TapPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
						}

					}else{
						TapFlg = true;
						TapPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				}
			}else{
				SceneChangeFlg = true;
				SoundManager.Instance.PlaySE(0);
			}
		}else if(Input.GetMouseButtonUp(0)){
			if(!PlayerStatus.GameOverFlg && TapFlg){
				TapFlg = false;
				TapdPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);

				// Offsets are start minus end, so a leftward swipe gives a positive x and moves
				// left. The larger axis must exceed 30 pixels.
				float x = TapPosition.x - Input.mousePosition.x;
				float y = TapPosition.y - Input.mousePosition.y;
				if(Mathf.Abs(x) > Mathf.Abs(y)){
					if(Mathf.Abs(x) > 30){
						if(x > 0) moveointX(-1);
						else moveointX(1);
					}
				}else{
					if(Mathf.Abs(y) > 30){
						if(y > 0)moveointY(-1);
						else moveointY(1);
					}
				}
		}else if(PlayerStatus.NextFLg){
				// A release with no pending swipe loads the result scene for the device language
				// once NextFLg is set.
				iTween.Stop();
				if(PlayerStatus.DeviceLangage == "Japanese"){
						Application.LoadLevel("GameResult");
				}else{
						Application.LoadLevel("GameResultEn");
				}
			}else if(SceneChangeFlg){
				// Without NextFLg, a release after a game-over tap asks the result panel to skip
				// its score display.
				ResultPanel.SendMessage("SkipScore");
			}
		}

		if(PlayerStatus.GameOverFlg || PlayerStatus.PauseFlg){
			return;
		}
		if(nextmoveX != 0){
			moveointX(nextmoveX);
		}
		if(nextmoveY != 0){
			moveointY(nextmoveY);
		}
		// Starting from AttackTime 2, the interval drops by 0.2 every ten spawns. Once it would
		// fall below 0.5 it is held at 0.4, which happens after 80 spawns.
		NowTime += Time.deltaTime;
		if(NowTime > AttackTime){
			count++;
			SoundManager.Instance.PlaySE(3);
			if(count % 10 == 0){
				AttackTime -= 0.2f;
			if(AttackTime < 0.5f){
				AttackTime = 0.4f;
				}
			}
			NowTime =0;
			Instantiate(AttackObj);
			// CrimaxFlg doubles the number of spawns per interval.
			if(PlayerStatus.CrimaxFlg){
				Instantiate(AttackObj);
			}
		}
	}

	/// <summary>
	/// The column index stays within -1..1, and a move outside that range is dropped. While a
	/// horizontal tween runs, the direction is stored in nextmoveX for Update to retry.
	/// </summary>
	public void moveointX(int x){
		if(!moveFlgX){
			nextmoveX = 0;
			if(xline + x >= -1 && xline + x < 2){
		
			xline += x;
			// The collider stays off until moveComplete re-enables it.
			Player.collider.enabled = false;
			iTween.MoveTo(Player,iTween.Hash("islocal",true,"easetype",iTween.EaseType.linear,"time",0.1f,"x",Speed*xline,"oncompletetarget",gameObject,"oncomplete","moveComplete","oncompleteparams",0));
			moveFlgX = true;
			}
		}else{
			nextmoveX = x;
		}
	}
	public void moveointY(int y){
		if(!moveFlgY){
			nextmoveY = 0;
		// The parent is lifted by Speed times yline, then moveComplete brings it back to y 0.
		yline += y;
		Player.collider.enabled = false;
		iTween.MoveTo(Player.transform.parent.gameObject,iTween.Hash("easetype",iTween.EaseType.linear,"time",0.4f,"y",Speed*yline,"oncompletetarget",gameObject,"oncomplete","moveComplete","oncompleteparams",1));
			moveFlgY = true;
		}else{
			nextmoveY = y;
		}
	}
	/// <summary>
	/// A flg of 0 ends a horizontal move. A flg of 1 starts the 0.2-second fall back, after which
	/// moveCompleteY clears yline and the vertical lock.
	/// </summary>
	public void moveComplete(int flg){

		Player.collider.enabled = true;
		if(flg == 0) moveFlgX = false;
		else{
			iTween.MoveTo(Player.transform.parent.gameObject,iTween.Hash("easetype",iTween.EaseType.linear,"time",0.2f,"y",0,"oncompletetarget",gameObject,"oncomplete","moveCompleteY"));
		}
	}
	public void moveCompleteY(){
		yline = 0;
		moveFlgY = false;
	}

	/// <summary>
	/// When the app goes to the background mid-round, this opens the pause menu just as the pause
	/// button would.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {

		if(PlayerStatus.GameOverFlg || !pauseStatus){
			return;
		}
		
		PlayerStatus.PauseFlg = true;
		Pause.SetActive(true);
		SoundManager.Instance.PlaySE(0);
		iTween.Pause();
	}
}
