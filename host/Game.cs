// The host's part of the engine: builds the scenes and prefabs in code (no art, no scene files) on
// the stand-in of stubs/, loads "Start", then plays the commands tap [X Y], wait S and click NAME
// from standard input and prints one line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's prefabs and its three scenes in code, registers them with Engine and loads
/// "Start", then turns each command into taps, frames or a button press and answers with one status
/// line. The prefab objects (spike, coin, shuriken, score, box) are never added to Engine.Roots, so
/// they serve only as templates: they get no Start, Update or physics until a component copies
/// them. GamePlay hands these templates to the player's components and shares its child objects
/// between them. Status reads back every label, canvas alpha, the player's position and the live
/// counts, so the console and the tests see the same state.
/// </summary>
public class Game
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	GameObject spike, coin, shuriken, score, box;

	public static void Main (string[] args)
	{
		// "--seed N" as the first two arguments fixes the random sequence; without it
		// Environment.TickCount is used, so two runs differ.
		var game = new Game (args.Length > 1 && args [0] == "--seed" ? int.Parse (args [1]) : Environment.TickCount);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Blank lines are skipped, because Run reads words[0], which an empty line does not
			// have.
			if (line.Trim () != "") {
				Console.WriteLine (game.Run (line));
			}
		}
	}

	public Game (int seed)
	{
		// Seeded before any scene is built, so every random draw in the run follows from this
		// seed.
		UnityEngine.Random.InitState (seed);
		Application.productName = "Wall Jump";
		Application.companyName = "Games graphics and media";
		// Engine.time is static, so a second Game in the same process would otherwise start from
		// the previous one's clock.
		Engine.time = 0;
		spike = Prefab ("Spike", "Spike", 2.9f);
		spike.AddComponent<Del_Spike> ();
		coin = Prefab ("Coin", "Coin", 2);
		coin.AddComponent<Del_Coin> ();
		shuriken = Prefab ("Shuriken", "Shuriken", 0);
		shuriken.AddComponent<Shuriken> ();
		score = new GameObject ("Score");
		score.AddComponent<GUIText> ();
		score.AddComponent<Score> ();
		box = ScoreBox ();
		Engine.ResourceObjects ["Shuriken"] = shuriken;
		Engine.ResourceObjects ["Score"] = score;
		// The Start scene holds only the resolution object; the single frame below runs its Start
		// before the first command arrives.
		Engine.Scenes ["Start"] = () => Add ("Resolution").AddComponent<SetResolution> ();
		Engine.Scenes ["GamePlay"] = GamePlay;
		Engine.Scenes ["Info"] = Info;
		Engine.Load ("Start");
		Engine.Frame ();
	}

	public string Run (string command)
	{
		string[] words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words [0]) {
		case "tap":
			// Both coordinates are needed: "tap 50" alone falls back to (240, 400), the same as a
			// bare "tap".
			Engine.Tap (words.Length > 2 ? float.Parse (words [1], Inv) : 240, words.Length > 2 ? float.Parse (words [2], Inv) : 400);
			break;
		case "wait":
			// "wait S" runs S*60 frames, rounded: wait 1.4 gives 84 frames, and wait 0.01 gives
			// round(0.6) = 1 frame.
			for (int i = (int)Math.Round (double.Parse (words [1], Inv) * 60); i > 0; i--) {
				Engine.Frame ();
			}
			break;
		case "click":
			// Matches the first object in tree order that has this name and also a Button; a
			// same-named object without a Button is passed over.
			GameObject pressed = Engine.All ().FirstOrDefault (g => g.name == words [1] && g.GetComponent<Button> () != null);
			if (pressed == null) {
				return "no button " + words [1] + " in " + Engine.SceneName;
			}
			pressed.GetComponent<Button> ().Click ();
			// This frame applies any scene change or destroy that the click queued, since both
			// take effect only at the end of a frame.
			Engine.Frame ();
			break;
		default:
			return "unknown command: " + command;
		}
		return Status ();
	}

	string Status ()
	{
		// Produces a line such as: GamePlay t=1.02 TapToPlay="Tap to play" alpha=0.80 …
		// player=(0.00,0.12) spikes=0 coins=1 shurikens=0.
		var parts = new List<string> { Engine.SceneName, "t=" + Engine.time.ToString ("0.00", Inv) };
		foreach (GameObject g in Engine.All ()) {
			// An object is reported once, by the first of Text, GUIText or CanvasGroup that it
			// carries, checked in that order.
			Text text = g.GetComponent<Text> ();
			if (text != null) {
				parts.Add (g.name + "=\"" + text.text + "\" alpha=" + text.color.a.ToString ("0.00", Inv));
			} else if (g.GetComponent<GUIText> () != null) {
				parts.Add (g.name + "=\"" + g.GetComponent<GUIText> ().text + "\"");
			} else if (g.GetComponent<CanvasGroup> () != null) {
				parts.Add (g.name + " alpha=" + g.GetComponent<CanvasGroup> ().alpha.ToString ("0.00", Inv));
			}
		}
		GameObject player = GameObject.Find ("Player");
		if (player != null) {
			Vector3 p = player.transform.position;
			// Reads MoveMentPlayer without a null check; every object named Player that GamePlay
			// builds carries one.
			parts.Add (string.Format (Inv, "player=({0:0.00},{1:0.00}){2}", p.x, p.y, player.GetComponent<MoveMentPlayer> ().die ? " dead" : ""));
		}
		parts.Add ("spikes=" + Count<Del_Spike> () + " coins=" + Count<Del_Coin> () + " shurikens=" + Count<Shuriken> ());
		return string.Join (" ", parts);
	}

	static int Count<T> () where T : Component
	{
		// Counts objects in the live tree, so prefab templates outside Roots are never included.
		return Engine.All ().Count (g => g.GetComponent<T> () != null);
	}

	/// <summary>
	/// Only parentless objects go into Roots; children are reached through their parent's list.
	/// </summary>
	static GameObject Add (string name, GameObject parent = null)
	{
		var g = new GameObject (name, parent);
		if (parent == null) {
			Engine.Roots.Add (g);
		}
		return g;
	}

	static void Box (GameObject g, float width, float height)
	{
		g.AddComponent<Collider2D> ().size = new Vector2 (width, height);
	}

	/// <summary>
	/// The object is kept out of Roots, so it stays inert as a template; x sets the position that
	/// copies start from.
	/// </summary>
	static GameObject Prefab (string name, string tag, float x)
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.position = new Vector3 (x, 0);
		Box (g, 0.5f, 0.5f);
		return g;
	}

	static void Button (GameObject g, Component target, string method, string argument = null)
	{
		Button button = g.AddComponent<Button> ();
		button.target = target;
		button.method = method;
		button.argument = argument;
	}

	static T Label<T> (string name, GameObject parent = null) where T : Component, new()
	{
		GameObject g = Add (name, parent);
		g.AddComponent<Text> ();
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// When this template is copied, the buttons' targets are remapped to the copy's own BoxScore
	/// and ShareAndRate. Retry loads GamePlay and Menu loads Start.
	/// </summary>
	GameObject ScoreBox ()
	{
		var g = new GameObject ("BoxScore");
		BoxScore boxScore = g.AddComponent<BoxScore> ();
		(boxScore.ScoreShow = new GameObject ("ScoreShow", g)).AddComponent<GUIText> ();
		(boxScore.BestScore = new GameObject ("BestScore", g)).AddComponent<GUIText> ();
		Button (new GameObject ("Retry", g), boxScore, "Click_Retry_MainMenu", "GamePlay");
		Button (new GameObject ("Menu", g), boxScore, "Click_Retry_MainMenu", "Start");
		var share = new GameObject ("ShareScore", g);
		Button (share, share.AddComponent<ShareAndRate> (), "Share_Text_Link_with_Score");
		return g;
	}

	void GamePlay ()
	{
		GameObject player = Add ("Player");
		// With simulation off the player neither falls nor triggers contacts, because a contact
		// needs at least one simulated body and the rows, spikes and coins have none.
		player.AddComponent<Rigidbody2D> ().simulated = false;
		Box (player, 0.6f, 0.6f);
		player.AddComponent<Animator> ();
		MoveMentPlayer move = player.AddComponent<MoveMentPlayer> ();
		player.AddComponent<EffectUpAndDown> ();
		player.AddComponent<Create_Spikes> ().Spike = spike;
		player.AddComponent<Create_Shuriken> ().Shuriken = shuriken;
		player.AddComponent<CreateCoin> ().Coin = coin;
		player.AddComponent<GetCoin> ();
		Die die = player.AddComponent<Die> ();
		die.BoxScore = box;
		// Both components receive the same two eye objects, so a change made by either one shows
		// up for the other.
		move.Eye_Player_Left = die.Eye_Player_Left = Add ("Eye_Left", player);
		move.Eye_Player_Right = die.Eye_Player_Right = Add ("Eye_Right", player);

		GameObject audio = Add ("AudioManager");
		audio.AddComponent<AudioSource> ();
		AudioManage clips = audio.AddComponent<AudioManage> ();
		clips.Jump = new AudioClip { name = "Jump" };
		clips.GameOver = new AudioClip { name = "GameOver" };
		clips.HitWall = new AudioClip { name = "HitWall" };

		GameObject canvas = Add ("canvas");
		canvas.AddComponent<CanvasGroup> ();
		canvas.AddComponent<Opacity_Panel> ();
		Label<FafeInFafeOut> ("TapToPlay", canvas).GetComponent<Text> ().text = "Tap to play";
		GameObject saved = Add ("SavedCoins", canvas);
		saved.AddComponent<GUIText> ();
		saved.AddComponent<SetCoinsMain> ();
		GameObject info = move.Button_Infor = Add ("Info", canvas);
		Button (info, info.AddComponent<ClickEvent> (), "ClickButton", "Info");
		GameObject share = move.Button_Share = Add ("Share", canvas);
		Button (share, share.AddComponent<ShareAndRate> (), "Share_Text_Link");
		GameObject rate = move.Button_Rate = Add ("Rate", canvas);
		Button (rate, rate.AddComponent<ShareAndRate> (), "Rate");

		GameObject coins = Add ("RunCoins");
		coins.AddComponent<GUIText> ();
		coins.AddComponent<SetCoins> ();
		Add ("Effect_Background_Shuriken").AddComponent<EffectBackground> ();
		Add ("Banner").AddComponent<Admob> ();
		// Top and bottom rows at y = ±5.3, 6 wide and 0.4 high, tagged Spike; they carry no
		// Del_Spike, so spikes= in Status leaves them out.
		foreach (float y in new[] { 5.3f, -5.3f }) {
			GameObject row = Add ("SpikeRow");
			row.tag = "Spike";
			row.transform.position = new Vector3 (0, y);
			Box (row, 6, 0.4f);
		}
	}

	void Info ()
	{
		Label<Company> ("TitleGame");
		Add ("LabelCompany").AddComponent<Text> ();
		GameObject back = Add ("Back");
		// Back returns to GamePlay through ClickEvent, the same way Info is reached from there.
		Button (back, back.AddComponent<ClickEvent> (), "ClickButton", "GamePlay");
	}
}
