/*
 * Moves one hazard along one of seven fixed lanes, with an alert marker at the lane's entry. Start
 * picks the lane and the speed from PlayerStatus, clones the Alert prefab, and calls setPos to
 * place both objects and set the velocity and exit flag. Update moves and spins the object,
 * freezes its animation while the game is paused or over, and scores and destroys it once it
 * leaves the screen.
 */
using UnityEngine;

public class AttackSAcript : MonoBehaviour {

	private int attackPoint;
	private Vector3 movePoint;
	public float speed;
	public GameObject Alert;
	bool AnimationFlg;
	float time;
	public float RotationCount;
	private Vector3 DeletePoint;
	private bool EndFlg;
	
	/// <summary>
	/// This is shared by every instance, so in CrimaxFlg mode the loop redraws from 0-6 until
	/// consecutive hazards use different lanes.
	/// </summary>
	static int lastAttackPoint;

	void Start () {
		if(PlayerStatus.CrimaxFlg){
			speed = 4 + PlayerStatus.score/10 * 1;
			attackPoint = lastAttackPoint;
			while(lastAttackPoint == attackPoint){
				attackPoint = Random.Range(0,7);
			}
			lastAttackPoint = attackPoint;
		}else{
			speed = 4 + PlayerStatus.score/10 * 1;
			attackPoint = Random.Range(0,5);
		}

		// The prefab reference is replaced by its clone before setPos moves Alert.transform, so
		// this call must come first.
		Alert = Instantiate(Alert) as GameObject;
		setPos();
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerStatus.PauseFlg || PlayerStatus.GameOverFlg){
			if(!AnimationFlg){
				AnimationFlg = true;
				// The clip time is stored on the first paused frame so that resuming continues
				// from the same point.
				time = animation[animation.clip.name].time;
				animation.Stop();
			}
			return;
		}
		else if(AnimationFlg){
			AnimationFlg = false;
			animation[animation.clip.name].time = time;
			animation.Play();
		}

		transform.position += movePoint*Time.deltaTime;
		RotationCount += Time.deltaTime;
		transform.rotation = Quaternion.Euler(0,0,speed*RotationCount*90);


		// This reads as (x < -4 and not EndFlg) or (EndFlg and x > 4) or y > 6. Vertical lanes
		// exit by y: at speed 4 from y -10, that takes 4 seconds.
		if(transform.position.x < -4.0f && !EndFlg || (EndFlg && transform.position.x  > 4.0f || transform.position.y > 6)){
			Debug.Log ("test");
			PlayerStatus.ScorePluce();
			Destroy(gameObject);
		}
	}

	public void setPos(){

		movePoint = new Vector2(0,speed);

		switch(attackPoint){
			case 0:
				Alert.transform.position = new Vector3(0.0f,-4.0f,0);
				transform.position = new Vector3(0.0f,-10.0f,0);
				
				break;
			case 1:
				Alert.transform.position = new Vector3(1.5f,-4.0f,0);
				transform.position = new Vector3(1.5f,-10.0f,0);
				break;
			case 2:
				Alert.transform.position = new Vector3(-1.5f,-4.0f,0);
				transform.position = new Vector3(-1.5f,-10.0f,0);
				break;
			case 3:
				Alert.transform.position = new Vector3(-2f,-3,0);
				transform.position = new Vector3(-10,-3,0);
				movePoint = new Vector2(speed,0);
				EndFlg = true;
				break;
			case 4:
				Alert.transform.position = new Vector3(-2f,-1,0);
				transform.position = new Vector3(-10f,-1,0);
				movePoint = new Vector2(speed,0);
				EndFlg = true;
				break;
			case 5:
				Alert.transform.position = new Vector3(2,-1,0);
				transform.position = new Vector3(10f,-1,0);
				movePoint = new Vector2(-speed,0);
				EndFlg = false;
				break;
			case 6:
				Alert.transform.position = new Vector3(2f,-3,0);
				transform.position = new Vector3(10,-3,0);
				movePoint = new Vector2(-speed,0);
				EndFlg = false;
				break;
		}
	}

	public void OnTriggerEnter(Collider other){
		if(other.transform.gameObject == Alert){
			// Until the hazard reaches its own marker it is a trigger; after that it produces
			// collision events.
			gameObject.collider.isTrigger = false;
			Destroy(Alert);
		}
	}
}
