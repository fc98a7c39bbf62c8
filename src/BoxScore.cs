/*
 * Once per scene load, adds this run's collected coins to a stored coin total, shows the run's
 * score, and compares it with the stored best score, saving and marking any new best. The retry
 * and main-menu buttons load a scene by name.
 */
using UnityEngine;

public class BoxScore : MonoBehaviour {

	//create variable
	public Score score;
	private GetCoin GetCoin;
	//create ui
	private GUIText TextScoreShow;
	private GUIText TextBestScore;
	public GameObject ScoreShow;
	public GameObject BestScore;

	// Use this for initialization
	void Start () {
		score = GameObject.Find("Score(Clone)").GetComponent<Score>(); 
		GetCoin = GameObject.Find("Player").GetComponent<GetCoin>(); 
		Save_Coins ();

		TextScoreShow = ScoreShow.GetComponent<GUIText> ();
		TextBestScore = BestScore.GetComponent<GUIText> ();

		TextScoreShow.text = "Score: " + score.iScore.ToString();

		if (PlayerPrefs.HasKey ("SaveScore")) {
		
			int SavedScore = PlayerPrefs.GetInt ("SaveScore");

		
			// A tie keeps the saved best without the mark; with 10 saved and a score of 12, it
			// stores 12 and shows "Best: 12 !".
			if (score.iScore > SavedScore) {
				PlayerPrefs.SetInt ("SaveScore", score.iScore);
				TextBestScore.text = "Best: " + score.iScore.ToString() + " !";
			} else {
				TextBestScore.text = "Best: " + SavedScore.ToString ();
			}

		} else {

			PlayerPrefs.SetInt ("SaveScore", score.iScore);
			TextBestScore.text = "Best: " + score.iScore.ToString();
		}
	}

	private void Save_Coins(){

		if (PlayerPrefs.HasKey ("SaveCoin")) {
			// Totals build up across runs: 40 stored plus 5 collected saves 45.
			PlayerPrefs.SetInt ("SaveCoin", PlayerPrefs.GetInt ("SaveCoin") + GetCoin.Point_Coin);

		} else {

			PlayerPrefs.SetInt ("SaveCoin", GetCoin.Point_Coin);
		}
	}
	

	// Update is called once per frame
	void Update () {

	}

	public void Click_Retry_MainMenu(string Scene){

		Application.LoadLevel (Scene);
	}
}
