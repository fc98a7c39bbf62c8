/*
 * Drives Game through the same Run commands as the console and through direct Engine.Frame calls,
 * then checks the live object tree, the labels, PlayerPrefs and the captured log. Engine, Input
 * and PlayerPrefs are static, so every test rebuilds the world in the constructor, using seed 1 so
 * that random spawns repeat from run to run. Helpers such as Hold, ReachWall and PickCoin place
 * the player directly rather than steering it with taps, so a run can reach many walls quickly and
 * without dying.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter log = new StringWriter ();
	readonly Game game;

	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Engine.Output = log;
		// Clearing drops the previous test's objects without sending them OnDestroy, which Load
		// would otherwise send into this test's fresh log.
		Engine.Roots.Clear ();
		game = new Game (1);
	}

	static GameObject Player => GameObject.Find ("Player");

	static MoveMentPlayer Move => Player.GetComponent<MoveMentPlayer> ();

	static string Label (string name)
	{
		return GameObject.Find (name).GetComponent<GUIText> ().text;
	}

	static List<GameObject> Live<T> () where T : Component
	{
		return Engine.All ().Where (g => g.GetComponent<T> () != null).ToList ();
	}

	/// <summary>
	/// Engine.Log writes one line per message with newlines escaped, so this counts messages that
	/// contain the text as a substring.
	/// </summary>
	int Said (string line)
	{
		return log.ToString ().Split ('\n').Count (l => l.Contains (line));
	}

	void Frames (int count)
	{
		for (int i = 0; i < count; i++) {
			Engine.Frame ();
		}
	}

	/// <summary>
	/// Starts the run, then takes the player off physics so that no contact kills it.
	/// </summary>
	void Hold ()
	{
		// Six frames let the scene start, the tap begins the run, and turning simulation off then
		// freezes the player so that no overlap can reach it.
		game.Run ("wait 0.1");
		game.Run ("tap");
		Player.GetComponent<Rigidbody2D> ().simulated = false;
	}

	/// <summary>
	/// Puts the held player past the wall it runs at, then back inside.
	/// </summary>
	void ReachWall ()
	{
		// The x of ±2.7 lies past the wall on the side the player is heading; two frames there,
		// then one back at the centre, so the next call starts clear of both walls.
		Player.transform.position = new Vector3 (Move.State_Left_Right ? 2.7f : -2.7f, 0);
		Frames (2);
		Player.transform.position = new Vector3 (0, 0);
		Frames (1);
	}

	void PickCoin ()
	{
		// Works only while the player is simulated, because a contact needs one simulated body;
		// tests therefore call this before Hold, not after.
		Player.transform.position = GameObject.Find ("Coin(Clone)").transform.position;
		Frames (2);
	}

	void DieAndShowBox ()
	{
		Player.GetComponent<Rigidbody2D> ().simulated = true;
		// 210 frames of falling: per TouchingTheBottomRow…, death comes within 2 s and the score
		// box within another second.
		game.Run ("wait 3.5");
	}

	/// <summary>
	/// Taps every 1.4 s, which keeps the player clear of the top and bottom rows.
	/// </summary>
	void PlayToSecondWall ()
	{
		game.Run ("tap");
		game.Run ("wait 1.4");
		game.Run ("tap");
		game.Run ("wait 1.35");
	}

	[Fact]
	public void StartUpSetsTheScreenAndLoadsGamePlay ()
	{
		// The constructor's one frame both sets the resolution and leaves the game in GamePlay.
		Assert.Equal (1, Said ("Screen.SetResolution 480x800 fullscreen"));
		Assert.Equal ("GamePlay", Engine.SceneName);
	}

	[Fact]
	public void MainMenuShowsSavedCoinsPulsesBobsAndSendsShurikens ()
	{
		// GamePlay was built at the end of the constructor's frame, but its behaviours first start
		// in the next frame, so they read this value.
		PlayerPrefs.SetInt ("SaveCoin", 5);
		game.Run ("wait 0.3");
		Assert.Equal ("5 Coins", Label ("SavedCoins"));
		float alpha = GameObject.Find ("TapToPlay").GetComponent<UnityEngine.UI.Text> ().color.a, y = Player.transform.position.y;
		Assert.Single (Live<Shuriken> ());
		game.Run ("wait 0.2");
		Assert.NotEqual (alpha, GameObject.Find ("TapToPlay").GetComponent<UnityEngine.UI.Text> ().color.a);
		Assert.NotEqual (y, Player.transform.position.y);
		// The idle bob stays between 0 and 0.4 in y.
		Assert.InRange (Player.transform.position.y, 0, 0.4f);
		game.Run ("wait 2");
		// The first shuriken is gone about 2.5 s after start, and another has appeared 0.7 s
		// later.
		Assert.Empty (Live<Shuriken> ());
		game.Run ("wait 0.7");
		Assert.Single (Live<Shuriken> ());
	}

	[Fact]
	public void BannerIsRequestedAtTheBottom ()
	{
		game.Run ("wait 0.1");
		// Leaving for Info destroys the banner and coming back requests a new one, so requests
		// count 2 against one destroy.
		Assert.Equal (1, Said ("BannerView.LoadAd ca-app-pub-0000000000000000/0000000000 Banner Bottom"));
		game.Run ("click Info");
		game.Run ("click Back");
		game.Run ("wait 0.1");
		Assert.Equal (2, Said ("BannerView.LoadAd ca-app-pub-0000000000000000/0000000000 Banner Bottom"));
		Assert.Equal (1, Said ("BannerView.Destroy ca-app-pub-0000000000000000/0000000000"));
	}

	[Fact]
	public void FirstTapStartsTheRunAndEveryTapJumps ()
	{
		game.Run ("wait 0.5");
		game.Run ("tap");
		Assert.Equal (1, Said ("PlayOneShot Jump"));
		Assert.True (Player.GetComponent<Rigidbody2D> ().simulated);
		Assert.False (Player.GetComponent<EffectUpAndDown> ().allow_run_effect);
		Assert.Null (GameObject.Find ("Effect_Background_Shuriken"));
		Assert.Empty (Live<Shuriken> ());
		game.Run ("wait 0.3");
		Assert.Equal ("0", Label ("Score(Clone)"));
		Assert.InRange (GameObject.Find ("canvas").GetComponent<CanvasGroup> ().alpha, 0, 0.5f);
		game.Run ("tap");
		Assert.Equal (2, Said ("PlayOneShot Jump"));
		// Physics runs before Update in a frame, so the jump velocity set in the tap's frame has
		// not yet lost any speed to gravity; the comparison is to one decimal place.
		Assert.Equal (7, Player.GetComponent<Rigidbody2D> ().velocity.y, 1);
	}

	[Fact]
	public void PlayerTurnsAtWallsAndScoresFromTheSecond ()
	{
		game.Run ("tap");
		bool right = Move.State_Left_Right;
		game.Run ("wait 1");
		Assert.Equal (1, Said ("PlayOneShot HitWall"));
		Assert.NotEqual (right, Move.State_Left_Right);
		// The eye's x scale flips sign to face the new direction: -1 after turning from right to
		// left, 1 after turning the other way.
		Assert.Equal (right ? -1 : 1, GameObject.Find ("Eye_Left").transform.localScale.x);
		Assert.Equal ("0", Label ("Score(Clone)"));
		game.Run ("wait 0.4");
		game.Run ("tap");
		game.Run ("wait 1.4");
		Assert.Equal (2, Said ("PlayOneShot HitWall"));
		// The first wall gives no point and the second gives 1.
		Assert.Equal ("1", Label ("Score(Clone)"));
	}

	[Fact]
	public void WallReachedSpawnsSpikesOnTheWallAhead ()
	{
		PlayToSecondWall ();
		List<GameObject> spikes = Live<Del_Spike> ();
		Assert.Equal (2, spikes.Count);
		// The batch lands on the wall the player now heads for, at x = ±2.9, the spike prefab's x.
		Assert.All (spikes, s => Assert.Equal (Move.State_Left_Right ? 2.9f : -2.9f, s.transform.position.x));
		Assert.All (spikes, s => Assert.Equal ("Spike", s.tag));
	}

	[Fact]
	public void ShurikensCrossFromSpikeLevelSix ()
	{
		Hold ();
		// Until level 6 each wall adds spikes but no shuriken.
		while (Player.GetComponent<Create_Spikes> ().Level_Spike < 6) {
			Assert.Empty (Live<Shuriken> ());
			ReachWall ();
		}
		Assert.Single (Live<Shuriken> ());
		// The 132 frames are long enough for the shuriken to cross and be removed.
		game.Run ("wait 2.2");
		Assert.Empty (Live<Shuriken> ());
	}

	[Fact]
	public void TouchedCoinCountsAndTheNextAppears ()
	{
		game.Run ("tap");
		GameObject first = GameObject.Find ("Coin(Clone)");
		PickCoin ();
		Assert.Equal ("1 Coins", Label ("RunCoins"));
		Assert.Single (Live<Del_Coin> ());
		// A new clone replaces the picked coin, so this is a different object.
		Assert.NotSame (first, GameObject.Find ("Coin(Clone)"));
	}

	[Fact]
	public void TouchingTheBottomRowKillsAndTheBoxFollows ()
	{
		game.Run ("tap");
		game.Run ("wait 2");
		Assert.True (Move.die);
		Assert.Null (GameObject.Find ("Eye_Left"));
		Assert.Null (GameObject.Find ("Eye_Right"));
		Assert.True (Player.GetComponent<Animator> ().GetBool ("BoolDie"));
		Assert.Equal (1, Said ("PlayOneShot GameOver"));
		// The box is not shown at the moment of death, only within the following second.
		Assert.Null (GameObject.Find ("BoxScore(Clone)"));
		game.Run ("wait 1");
		Assert.NotNull (GameObject.Find ("BoxScore(Clone)"));
	}

	[Fact]
	public void ScoreBoxShowsAndSavesANewBestAndTheCoins ()
	{
		// With a best of 1 and 3 saved coins, one coin and three walls (points from the second
		// wall on) give a score of 2, a new best marked with "!", and 4 coins.
		PlayerPrefs.SetInt ("SaveScore", 1);
		PlayerPrefs.SetInt ("SaveCoin", 3);
		game.Run ("tap");
		PickCoin ();
		Hold ();
		ReachWall ();
		ReachWall ();
		ReachWall ();
		DieAndShowBox ();
		Assert.Equal ("Score: 2", Label ("ScoreShow"));
		Assert.Equal ("Best: 2 !", Label ("BestScore"));
		Assert.Equal (2, PlayerPrefs.GetInt ("SaveScore"));
		Assert.Equal (4, PlayerPrefs.GetInt ("SaveCoin"));
	}

	[Fact]
	public void RetryAndMenuShowTheNewCoinTotal ()
	{
		game.Run ("wait 0.1");
		Assert.Equal ("0 Coins", Label ("SavedCoins"));
		game.Run ("tap");
		PickCoin ();
		DieAndShowBox ();
		// Read from the dead player before Retry replaces the scene and its GetCoin.
		int first = Player.GetComponent<GetCoin> ().Point_Coin;
		Assert.True (first > 0);
		game.Run ("click Retry");
		game.Run ("wait 0.1");
		Assert.Equal ("GamePlay", Engine.SceneName);
		Assert.Equal (first + " Coins", Label ("SavedCoins"));
		game.Run ("tap");
		PickCoin ();
		DieAndShowBox ();
		int total = first + Player.GetComponent<GetCoin> ().Point_Coin;
		game.Run ("click Menu");
		game.Run ("wait 0.1");
		// Once from the constructor and once from Menu.
		Assert.Equal (2, Said ("Scene loaded: Start"));
		Assert.Equal (total + " Coins", Label ("SavedCoins"));
	}

	[Fact]
	public void InfoShowsTheNamesAndBackReturns ()
	{
		game.Run ("click Info");
		game.Run ("wait 0.1");
		Assert.Equal ("Info", Engine.SceneName);
		Assert.Equal (Application.productName, GameObject.Find ("TitleGame").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal (Application.companyName, GameObject.Find ("LabelCompany").GetComponent<UnityEngine.UI.Text> ().text);
		game.Run ("click Back");
		Assert.Equal ("GamePlay", Engine.SceneName);
	}

	[Fact]
	public void ShareOpensTheChooserWithTheText ()
	{
		game.Run ("click Share");
		Assert.Equal (1, Said ("startActivity(android.content.Intent.createChooser("));
		// The newline in the shared text appears as \n because Engine.Log escapes newlines.
		Assert.Equal (1, Said ("EXTRA_TEXT, Play Wall Jump !\\n#SpikeCat https://play.google.com/store/apps/details?id=com.VelroDex.SpikesCat), Share Using))"));
		game.Run ("tap");
		DieAndShowBox ();
		game.Run ("click ShareScore");
		Assert.Equal (1, Said ("EXTRA_TEXT, I got 0 Scores in Wall Jump !\\n#SpikeCat"));
	}

	[Fact]
	public void RateOpensTheStore ()
	{
		game.Run ("click Rate");
		Assert.Equal (1, Said ("Application.OpenURL market://details?id=com.VelroDex.SpikesCat"));
	}

	[Fact]
	public void SpikeBatchesTakeDistinctRowsReplaceTheOldAndWrapFromSevenToTwo ()
	{
		Hold ();
		Create_Spikes create = Player.GetComponent<Create_Spikes> ();
		var levels = new List<int> ();
		for (int wall = 0; wall < 30; wall++) {
			ReachWall ();
			List<GameObject> spikes = Live<Del_Spike> ();
			// The first wall brings no spikes; after that the count equals the level, each spike
			// on its own row.
			Assert.Equal (wall == 0 ? 0 : create.Level_Spike, spikes.Count);
			Assert.Equal (spikes.Count, spikes.Select (s => s.transform.position.y).Distinct ().Count ());
			levels.Add (create.Level_Spike);
		}
		Assert.Equal (new[] { 2, 3, 4, 5, 6, 7 }, levels.Distinct ().Take (6));
		// After level 7 the next batch goes back to level 2.
		Assert.Equal (2, levels [levels.LastIndexOf (7) + 1]);
	}

	[Fact]
	public void ShurikenBatchesGoOneTwoOne ()
	{
		Hold ();
		var batches = new List<int> ();
		for (int wall = 0; wall < 50; wall++) {
			int before = Live<Shuriken> ().Count;
			ReachWall ();
			if (Live<Shuriken> ().Count > before) {
				batches.Add (Live<Shuriken> ().Count - before);
			}
		}
		// One shuriken per batch for six walls, then two per batch for seven walls, then one
		// again.
		Assert.Equal (new[] { 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 1 }, batches.Take (14));
	}

	[Fact]
	public void ATiedBestKeepsTheSavedOneWithoutMark ()
	{
		PlayerPrefs.SetInt ("SaveScore", 1);
		Hold ();
		ReachWall ();
		ReachWall ();
		DieAndShowBox ();
		Assert.Equal ("Score: 1", Label ("ScoreShow"));
		// A score equal to the saved best keeps the best without the "!" mark.
		Assert.Equal ("Best: 1", Label ("BestScore"));
	}

	[Fact]
	public void ATapInsideTheButtonStripDoesNotJump ()
	{
		// (50, 300) lies inside the area of the menu buttons, so the tap neither jumps nor starts
		// the run.
		game.Run ("tap 50 300");
		Assert.Equal (0, Said ("PlayOneShot Jump"));
		Assert.False (Move.allow_movement);
		Assert.False (Player.GetComponent<Rigidbody2D> ().simulated);
	}

	[Fact]
	public void AfterDeathNoJumpNoPointAndNoSpikes ()
	{
		Hold ();
		ReachWall ();
		ReachWall ();
		// Physics is turned on only long enough to die, then off again, so the later walls and tap
		// run on a dead player.
		Player.GetComponent<Rigidbody2D> ().simulated = true;
		game.Run ("wait 2");
		Assert.True (Move.die);
		Player.GetComponent<Rigidbody2D> ().simulated = false;
		int spikes = Live<Del_Spike> ().Count;
		ReachWall ();
		ReachWall ();
		game.Run ("tap");
		Assert.Equal ("1", Label ("Score(Clone)"));
		Assert.Equal (1, Said ("PlayOneShot Jump"));
		// After death a wall adds no point and no spikes, and a tap adds no jump sound.
		Assert.Equal (spikes, Live<Del_Spike> ().Count);
	}
}
