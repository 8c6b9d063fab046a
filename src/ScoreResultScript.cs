/*
 * On enable, counts the run's score and then its bonus up one step at a time, updating three
 * labels. It then hands the final total to PlayerStatus.SocreTotal and raises NextFLg to stop
 * further counting. SkipScore jumps straight to the final values.
 */
using UnityEngine;

public class ScoreResultScript : MonoBehaviour {
	
	public int ScorePluce;
	public int BonusPluce;
	public int TotalPluce;
	
	public GameObject ScoreText;
	public GameObject BonusText;
	public GameObject TotalText;
	
	private TextMesh ScoreMesh;
	private TextMesh TotalMesh;
	private TextMesh BonusMesh;
	
	private TextMesh TapMesh;
	private float time;
	
	public GameObject SkipText;
	void OnEnable () {
		TapMesh = SkipText.GetComponent<TextMesh>();
		
		BonusMesh = BonusText.GetComponent<TextMesh>();
		TotalMesh = TotalText.GetComponent<TextMesh>();
		ScoreMesh = ScoreText.GetComponent<TextMesh>();
		
		ScorePluce = 0;
		BonusPluce = 0;
		TotalPluce = 0;
		
		ScoreMesh.text = ScorePluce.ToString();
		BonusMesh.text = BonusPluce.ToString();
		TotalMesh.text = TotalPluce.ToString();
	}
	
	void Update () {
		if (PlayerStatus.NextFLg) {
			return;
		}

		// Time builds up until it passes 0.1 s, and the next frame resets it and takes one step,
		// so counting advances roughly ten times a second.
		if(time > 0.1f) {
			time = 0;
		} else {
			time += Time.deltaTime;
			return;
		}
		if(ScorePluce < PlayerStatus.score){
			ScorePluce++;
			ScoreMesh.text = ScorePluce.ToString();
		} else if(BonusPluce < PlayerStatus.bonus){
			BonusPluce++;
			BonusMesh.text = BonusPluce.ToString();
		} else {
			PlayerStatus.NextFLg = true;
			PlayerStatus.SocreTotal = TotalPluce;
		}
		
		// Each point is worth 100 and each bonus 300, so score 3 and bonus 1 give 3*100 + 1*300 =
		// 600. The finish branch saves the total from the previous step, which already holds the
		// final counts.
		TotalPluce = ScorePluce * 100 + BonusPluce * 300;
		TotalMesh.text = TotalPluce.ToString();
	}
	
	public void SkipScore () {
		ScorePluce = PlayerStatus.score;
		BonusPluce = PlayerStatus.bonus;
		TotalPluce = ScorePluce * 100 + BonusPluce * 300;
		PlayerStatus.SocreTotal = TotalPluce;
		PlayerStatus.NextFLg = true;
		
		ScoreMesh.text = ScorePluce.ToString();
		BonusMesh.text = BonusPluce.ToString();
		TotalMesh.text = TotalPluce.ToString();
	}
}
