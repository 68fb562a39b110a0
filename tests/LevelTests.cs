/*
 * Tests the game by playing input lines through the example. The constructor captures console
 * output, resets the time scale and the ad counter kept in PlayerPrefs, and builds a fresh scene,
 * because Engine, Time and Input are static and outlive each test. Helpers look objects up by
 * name, move them, and read positions or sprite names. Play feeds lines through Level.Run as Main
 * would, but without printing. Assertions then read component state directly or count lines in the
 * captured output, such as "sound ..." from AudioSource and "load level ..." from Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each test builds the example's level and plays lines of input through its own loop.
public class LevelTests {
	/// <summary>
	/// Everything written to Console ends up here for Count, including sounds, ads and level loads.
	/// </summary>
	StringWriter heard = new StringWriter();

	public LevelTests () {
		Console.SetOut(heard);
		// The static time scale would otherwise carry over from a test that paused, leaving
		// deltaTime at 0.
		Time.timeScale = 1f;
		// Writes PlayerPrefs.txt in the working folder, so each test starts with an ad counter of
		// 0.
		PlayerPrefs.SetInt("ads", 0);
		Level.Build();
	}

	/// <summary>
	/// Last picks the newest object of a name. The three stars share one name, so Put on "star"
	/// would move only the last one made.
	/// </summary>
	static GameObject Get (string name) => Engine.objects.Last(o => o.name == name);
	static characterController Player => Get("player").GetComponent<characterController>();
	static float X (string name) => Get(name).transform.position.x;
	static float Y (string name) => Get(name).transform.position.y;
	static void Put (string name, float x, float y) => Get(name).transform.position = new Vector3(x, y, 0f);
	static string Sprite (string name) => Get(name).GetComponent<SpriteRenderer>().sprite.name;
	/// <summary>
	/// said is a regex matched against whole lines, so "sound jump" does not also count "sound
	/// jump2".
	/// </summary>
	int Count (string said) => Regex.Matches(heard.ToString(), "^" + said + "$", RegexOptions.Multiline).Count;

	/// <summary>
	/// All stops at the first line for which Run returns false, so lines after a level change never
	/// play.
	/// </summary>
	bool Play (params string[] lines) => lines.All(Level.Run);

	[Fact]
	public void Run () {
		// Plays 20 frames with right held, then reads the player's body state directly.
		Play("20 right");
		Assert.Equal(10f, Get("player").GetComponent<Rigidbody2D>().velocity.x);
		Assert.True(Get("player").GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(4f, Get("player").GetComponent<Rigidbody2D>().gravityScale);
		Play("left");
		Assert.Equal(-1f, Get("player").transform.localScale.x);
	}

	[Fact]
	public void Jump () {
		// W is held for one frame only, which makes it a fresh press, and then "10" plays ten
		// frames with nothing held. UpArrow and "5" work the same way.
		Play("right", "W", "10", "UpArrow", "5");
		Assert.InRange(Y("player"), 4f, 6.2f);
		Play("60", "Jump");
		Assert.Equal(2, Count("sound jump"));
	}

	[Fact]
	public void Stars () {
		Play("45 right");
		Assert.Equal(3, Count("sound shot"));
		Assert.False(GameObject.Find("star"));
		Assert.Equal("imgAue3", Sprite("ImgAueG"));
		Assert.True(Get("pleaseDown").activeSelf && Get("pleaseDown1").activeSelf && Get("Power").activeSelf);
	}

	[Fact]
	public void StarCountStopsAtThree () {
		Player.score = 2f;
		Play("45 right");
		Assert.Equal(3f, Player.score);
	}

	[Fact]
	public void PowerUpFreezesThenFreesAndTheLettersHold () {
		Play("45 right", "down", "down");
		Assert.Equal(1, Count("sound DaDa"));
		float x = X("player");
		while (X("E") != x + 10f) {
			Play("right");
		}
		Play("38 right");
		Assert.Equal(x, X("A"));
		Play("5 right");
		Assert.True(X("A") < x);
		Assert.Equal(x, X("player"));
		Assert.Equal(1f, Get("plashka").GetComponent<SpriteRenderer>().color.a);
		Play("150 right");
		Assert.True(X("player") > x + 5f);
	}

	[Fact]
	public void WolfModeSparesTheHeartsFlingsEnemiesAndEnds () {
		// E is pressed for one frame after the stars are gathered, and 210 frames then pass with
		// nothing held before an enemy is placed two units ahead.
		Play("45 right", "E", "210");
		Put("enemy", X("player") + 2f, 1f);
		Play("10 right");
		Assert.Equal(3, Player.heart);
		Assert.Equal(1, Count("sound ryk"));
		Assert.True(Get("enemy").GetComponent<Rigidbody2D>().velocity.y > 0f);
		Assert.True(Player.Check_wolf);
		Play("400");
		Assert.False(Player.Check_wolf);
	}

	[Fact]
	public void Enemies () {
		Play("right");
		Put("player", 35f, 5f);
		Play("20");
		Assert.Equal(3f, Get("enemy").transform.localScale.x);
		Assert.Equal(1, Count("sound udar"));
		Put("player", 47f, 2f);
		Play("20 right");
		Assert.Equal(2, Player.heart);
		Assert.Equal(1, Count("sound bol2"));
		Assert.True(Get("player").GetComponent<Animator>().GetBool("bol"));
		Assert.Equal("imgH1", Sprite("ImgHG"));
	}

	[Fact]
	public void EnemyRules () {
		Play("right");
		Get("enemy").GetComponent<enemy>().damage = true;
		Put("player", 33f, 2f);
		Play("10 right");
		Assert.True(Player.kasanie);
		Assert.Equal(3, Player.heart);
		Play("60");
		Put("player", 65f, 5f);
		Play("20");
		Assert.False(Get("enemyJump"));
		Put("player", 78f, 4f);
		// An empty line runs one frame with nothing held. At y 4 the player's 4-unit box reaches
		// the bird at y 6 (gap 2 - 2 - 0.5 < 0), but at y 3 the gap is 0.5, so moving back to 4
		// counts as a new enter.
		Play("");
		Put("player", 78f, 3f);
		Play("");
		Put("player", 78f, 4f);
		Play("");
		Assert.Equal(2, Count("sound kar"));
		Assert.Equal(2, Player.heart);
		Play("80");
		Put("player", 78f, 4f);
		Play("");
		Assert.Equal(1, Player.heart);
		Put("михалыч_0", X("player"), 1.5f);
		Play("");
		Assert.Equal(0, Player.heart);
	}

	[Fact]
	public void LoseAndRestart () {
		Play("right", "R");
		Assert.False(Player.lose);
		Put("player", -15f, 2f);
		Play("5 left");
		Assert.Equal(1, Count("sound dead"));
		Assert.True(Get("player").GetComponent<pause>().isPaused);
		Assert.True(Get("panel").activeSelf);
		Assert.True(Get("player").GetComponent<Animator>().GetBool("dead"));
		float time = Time.time;
		Play("10 right");
		// Pause set timeScale to 0, so deltaTime is 0 and Time.time stands still for all ten
		// frames.
		Assert.Equal(time, Time.time);
		Play("R");
		Assert.Equal(1, Count("load level 1"));
		Assert.False(Player.lose);
	}

	[Fact]
	public void LosingRules () {
		Play("400 right");
		Assert.Equal(0, Player.heart);
		Assert.True(Player.lose);
		// Rebuilding between parts gives a fresh player and chaser but keeps Time and the captured
		// output.
		Level.Build();
		Play("right");
		Put("михалыч_0", 20f, 1.5f);
		Play("");
		Assert.True(Player.lose);
		Level.Build();
		Play("right");
		Put("player", -5.5f, 2f);
		Play("");
		Assert.Equal(1, Count("load level 1"));
	}

	[Fact]
	public void Camera () {
		Play("60");
		Assert.Equal(5.1257f, X("camera1"));
		Play("100 right");
		Assert.Equal(X("player"), X("camera1"));
		Assert.Equal(1.5f, Y("camera1"));
		Put("player", 400f, 2f);
		Play("");
		Assert.Equal(318f, X("camera1"));
		Put("player", 50f, 12f);
		Play("");
		Assert.Equal(Y("player") - 6.5f, Y("camera1"));
	}

	[Fact]
	public void CameraLowAfterSpricAndKeepsItsHeightWhileShaking () {
		Play("right");
		Put("player", 10f, 12f);
		Play("");
		Assert.Equal(X("player"), X("camera1"));
		Assert.InRange(Y("camera1"), 1.2f, 1.8f);
		Play("60 right");
		Put("player", 88f, 5f);
		Play("");
		Assert.Equal(-17.8f, Y("camera1"), 3);
	}

	[Fact]
	public void LevelObjects () {
		Play("right");
		Put("player", 12f, 2f);
		Play("");
		Assert.True(Get("Finish").activeSelf);
		Put("player", 16f, 2f);
		Play("");
		Assert.Equal(new Vector3(16f, 6f, -3.7f), Player.TP);
		Put("player", 20f, 2f);
		Play("");
		Assert.Equal(23f, X("player"));
		Assert.True(Get("door").GetComponent<dver>().open);
		Put("player", 98f, 2f);
		Play("");
		Assert.Equal(2, Count("sound kran1"));
		Put("player", 130f, 2f);
		Play("");
		Assert.Equal(1, Count("sound kran"));
		Assert.True(Get("player").GetComponent<Rigidbody2D>().velocity.y > 30f);
		Assert.Equal(1f, Get("михалыч_0").GetComponent<mihail>().speed);
		Assert.Equal(0, Get("camera1").GetComponent<CammShot>().i);
	}

	[Fact]
	public void EndLevelOnlyWithoutStars () {
		Play("right");
		Put("player", 160f, 2f);
		// Run returns true while no other level is asked. After 45 frames to the right, the same
		// spot asks for "scene2", which ends play with false.
		Assert.True(Play(""));
		Put("player", 0f, 2f);
		Play("45 right");
		Put("player", 160f, 2f);
		Assert.False(Play(""));
		Assert.Equal(1, Count("load level scene2"));
	}

	[Fact]
	public void Ads () {
		Play("");
		// SetInt rewrites the file, and the game reads the new value during the frames that
		// follow.
		PlayerPrefs.SetInt("ads", 4);
		Play("");
		Assert.Equal(0, Count("ad rewardedVideo"));
		PlayerPrefs.SetInt("ads", 5);
		Play("", "");
		Assert.Equal(1, Count("ad rewardedVideo"));
		Assert.Equal(6, PlayerPrefs.GetInt("ads"));
	}

	[Fact]
	public void Chaser () {
		Play("10");
		Assert.Equal(10f, Get("михалыч_0").GetComponent<Rigidbody2D>().velocity.x);
		Assert.True(Get("михалыч_0").GetComponent<Animator>().GetBool("go"));
		Get("mih").GetComponent<mih>().y = 30000f;
		Put("михалыч_0", -150f, 1.5f);
		Play("2");
		Assert.InRange(Get("михалыч_0").GetComponent<Rigidbody2D>().velocity.y, 5.5f, 6f);
		Play("100");
		Assert.Equal(2, Count("sound pad"));
		Assert.Equal(1, Get("camera1").GetComponent<CammShot>().i);
		Play("100");
		Assert.Equal(2, Count("sound pad"));
		Assert.Equal(0, Get("camera1").GetComponent<CammShot>().i);
	}

	[Fact]
	public void CameraShake () {
		// Plays one frame per height. Random's fixed seed makes these five values the same on
		// every run.
		float[] heights = Enumerable.Range(0, 5).Select(i => { Play(""); return Y("camera1"); }).ToArray();
		Assert.All(heights, y => Assert.InRange(y, 1.2f, 1.8f));
		Assert.True(heights.Distinct().Count() > 1);
	}

	[Fact]
	public void Door () {
		Play("right");
		Put("player", 20f, 2f);
		Play("");
		Assert.Equal("dver2", Sprite("door"));
		Get("player").GetComponent<level2>().dver = false;
		Play("");
		Assert.Equal("dver1", Sprite("door"));
	}

	[Fact]
	public void Smoke () {
		Play("52");
		Assert.Equal(0.75f, Get("smoke").GetComponent<SpriteRenderer>().color.r);
		Assert.True(Get("smoke").GetComponent<Animator>().GetBool("go"));
		Play("16");
		Assert.Equal(1f, Get("smoke").GetComponent<SpriteRenderer>().color.r);
		Assert.False(Get("smoke").GetComponent<Animator>().GetBool("go"));
	}

	[Fact]
	public void Move () {
		Play("50 right");
		// 50 frames of 0.02 s make one second, so the expected 1005, within one decimal place,
		// matches a speed of 5 from x 1000.
		Assert.Equal(1005f, X("box"), 1);
		Play("Space", "");
		Assert.True(Get("box").GetComponent<Rigidbody2D>().velocity.y > 5f);
	}

	[Fact]
	public void Newcam () {
		Play("50 right");
		Assert.InRange(X("camera2"), 1004f, X("box"));
	}

	[Fact]
	public void Pause () {
		Play("right");
		Get("player").GetComponent<pause>().isPaused = true;
		Play("");
		float time = Time.time, x = X("player");
		Play("10 right");
		// With timeScale 0 the frames skip FixedUpdate and the physics step, so neither the time
		// nor the player's x changes.
		Assert.Equal(time, Time.time);
		Assert.Equal(x, X("player"));
	}
}
