/*
 * Deactivates its GameObject `time` seconds after each enable.
 */
using UnityEngine;
public class ActivityCloseScript :MonoBehaviour
{
	public float time;



	private void OnEnable()
	{
		StartCoroutine(Close());
	}

	public System.Collections.IEnumerator Close()
	{
		// Scaled time, so Time.timeScale stretches or pauses this delay.
		yield return new WaitForSeconds(time);
		gameObject.SetActive(false);
	}


}
