/*
 * When an Enemy-tagged collider leaves this trigger, this adds one to PlayerStatus.bonus and shows
 * a Good clone one unit above this object.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {
	public GameObject Good;
	GameObject obj;
	void OnTriggerExit(Collider other){

		if(other.gameObject.tag == "Enemy"){
			PlayerStatus.bonus++;
			obj = Instantiate(Good) as GameObject;
			obj.transform.parent = transform;

			obj.transform.localPosition = new Vector3(0,1,0);
			Debug.Log("Bonus");
		}

	}
}
