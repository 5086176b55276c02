/*
 * Drives the game as a user would: each test starts in Menu and sends command lines to
 * Program.Command, then reads the live objects, their components, the static game fields and the
 * lines printed to the console. The constructor gives each test its own empty working folder, so
 * PlayerPrefs starts with no file and the first-start defaults are seeded. It also sends console
 * output to a buffer that Printed counts. The tests share static engine and game state, so the
 * assembly attribute below runs them one at a time; Start clears the objects again on each
 * restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game driven as a user drives it, through the scenes that example/ builds.
public class GameTests {

	/// <summary>
	/// Keeps everything printed since the constructor, including the "sound &lt;clip&gt;
	/// &lt;volume&gt;" lines that audio sources print.
	/// </summary>
	StringWriter output = new StringWriter();

	// A fresh PlayerPrefs file in a folder of its own, and the game started in Menu.
	public GameTests() {
		// PlayerPrefs.Load and Save use a relative file name, so a new temporary folder means no
		// saved preferences.
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		Console.SetOut(output);
		Program.Start();
	}

	static void Do(params string[] commands) {
		foreach (string command in commands) Program.Command(command);
	}

	static T Get<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
	static string Label(string name) => Get<Text>(name).text;
	static Vector3 At(string name) => GameObject.Find(name).transform.position;
	static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	static GameObject LastPlatform() => Engine.objects.LastOrDefault(g => g.name == "Platform(Clone)");
	static float Y(GameObject platform, string child) => platform.transform.children.First(c => c.gameObject.name == child).position.y;
	/// <summary>
	/// Counts whole printed lines equal to the text, so "sound hover 1" does not match "sound hover
	/// 0.8".
	/// </summary>
	int Printed(string line) => output.ToString().Split(Environment.NewLine).Count(l => l == line);

	// Frames until the next platform spawns.
	static int Spawn() {
		GameObject last = LastPlatform();
		int frames = 0;
		// Runs one frame at a time until a newer clone is the last one, and counts the frame that
		// spawned it.
		for (; LastPlatform() == last; frames++) Do("run 1");
		return frames;
	}

	// A Prefabs/1 platform placed so that its spikes cover the player.
	static void Spikes() {
		// In Prefabs/1 the spikes sit at (2.8, 7) from the platform, so this offset puts their
		// centre on the player; the two frames start the clone and let the overlap have its
		// effect.
		GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/1"), At("Player") + new Vector3(-2.8f, -7, 0), Quaternion.identity);
		Do("run 2");
	}

	[Fact]
	public void FirstStartSeedsTheDefaultsOnce() {
		Do("click Settings");
		// These are the seeded defaults for a first start in an empty folder.
		Assert.Equal(new[] { "10", "10", "Space", "F" }, new[] { "musicVol", "SFXVol", "jumpKeybind", "invertKeybind" }.Select(Label));
		Do("click musicDown");
		// Quitting saves the preferences and Start loads them again, so the 9 survives and seeding
		// does not overwrite it.
		Application.Quit();
		Program.Start();
		Do("click Settings");
		Assert.Equal("9", Label("musicVol"));
	}

	[Fact]
	public void ResetSeedsTheDefaultsOnTheNextMenu() {
		Do("click Settings", "click musicDown", "click Reset", "click Back", "click Settings");
		Assert.Equal("10", Label("musicVol"));
	}

	[Fact]
	public void ButtonsLoadTheScenesAndQuit() {
		Do("click Settings");
		Assert.Equal("Scenes/Settings", Scene);
		Do("click Back", "click Play");
		Assert.Equal("Scenes/Game", Scene);
		Spikes();
		Do("click Retry");
		Assert.Null(GameObject.Find("GameOver(Clone)"));
		Spikes();
		Do("click Menu");
		Assert.Equal("Scenes/Menu", Scene);
		Do("click Quit");
		Assert.True(Engine.quit && File.Exists("PlayerPrefs.txt"));
	}

	[Fact]
	public void ButtonsSoundOnHoverClickAndError() {
		Do("hover Play", "click Settings", "click musicUp");
		// Play is hovered once and two buttons are clicked; musicUp is already at the default 10,
		// its limit, so it also gives the error sound.
		Assert.Equal((1, 2, 1), (Printed("sound hover 1"), Printed("sound select 1"), Printed("sound error 1")));
	}

	[Fact]
	public void VolumesStepAndTheSoundFollows() {
		// Two steps down take SFX from 10 to 8, so hovering plays at 0.8; show lists the effects
		// source before the music source at 0.9; sfxUp then brings SFX back to 9.
		Do("click Settings", "click sfxDown", "click sfxDown", "click musicDown", "hover Back", "show", "click sfxUp");
		Assert.Equal(1, Printed("sound hover 0.8"));
		Assert.Equal(1, Printed("Sound 0.00 0.00 hover 0.8 music 0.9"));
		Assert.Equal(("9", "9"), (Label("musicVol"), Label("SFXVol")));
	}

	[Fact]
	public void TheNextKeyPressedBecomesTheJumpKey() {
		// Mouse0 is not taken as the next key, but K is.
		Do("click Settings", "click jumpKey", "press Mouse0", "press K");
		Assert.Equal("K", Label("jumpKeybind"));
		// The 30 frames let the player settle on the start platform before K is pressed.
		Do("click Back", "click Play", "run 30", "press K");
		Assert.Equal(18.6f, Get<Rigidbody2D>("Player").velocity.y);
	}

	[Fact]
	public void CameraKeepsSixteenByNine() {
		Func<double[]> rect = () => {
			Rect r = Get<Camera>("Main Camera").rect;
			return new[] { r.x, r.y, r.width, r.height }.Select(f => Math.Round(f, 3)).ToArray();
		};
		Program.Start("-screen-width", "2560", "-screen-height", "1080");
		// At 2560x1080 a 16:9 view is 1920 wide: 1920 / 2560 = 0.75 of the width, with (1 - 0.75)
		// / 2 = 0.125 at each side; at 1920x1200 it is 1080 / 1200 = 0.9 high, starting at 0.05.
		Assert.Equal(new[] { 0.125, 0, 0.75, 1 }, rect());
		Program.Start("-screen-width", "1920", "-screen-height", "1200");
		Assert.Equal(new[] { 0, 0.05, 1, 0.9 }, rect());
	}

	[Fact]
	public void CameraFollowsThePlayer() {
		Do("click Play", "run 50");
		Assert.Equal((At("Player").x + 9, 0f), (At("Main Camera").x, At("Main Camera").y));
	}

	[Fact]
	public void LevelsGrowLongerAndTheSpeedRises() {
		Do("click Play");
		// The tick must pass 600, 620, 642; the click's frame was the first step.
		foreach (int steps in new[] { 600, 621, 643 }) {
			int level = gameController.level;
			Do("run " + (steps - 1));
			Assert.Equal(level, gameController.level);
			Do("run 1");
			Assert.Equal(level + 1, gameController.level);
		}
		Do("run 20");
		// Three level-ups have passed, so the bound is 3.4 + 0.8 * 4 = 6.6, with 0.5 of slack
		// above it.
		Assert.InRange(Get<Rigidbody2D>("Player").velocity.x, 3.4f + 0.8f * 4, 3.4f + 0.8f * 4 + 0.5f);
	}

	[Fact]
	public void PlatformsSpawnAheadAmongTheFirstLevelPrefabs() {
		Do("click Play", "run 400");
		Spawn();
		// A new platform appears 28 units ahead of the spawner, which moves with the camera, and
		// at a height between -12 and -6.
		Assert.Equal(At("Spawner").x + 28, LastPlatform().transform.position.x, 3);
		Assert.All(Engine.objects.Where(g => g.name == "Platform(Clone)"), g => Assert.InRange(g.transform.position.y, -12, -6));
		Assert.Equal(2, Get<platformSpawner>("Spawner").platformCount);
		Assert.Null(GameObject.Find("Spikes"));
	}

	[Fact]
	public void SpawnGapShrinksWithTheLevelDownToAFloor() {
		Do("click Play", "run 800");
		Spawn();
		// At the level reached after 800 frames, spawns come 141 frames apart; at level 13 the gap
		// has reached its floor of 41.
		Assert.Equal(141, Spawn());
		gameController.level = 13;
		Spawn();
		Assert.Equal(41, Spawn());
	}

	[Fact]
	public void PlatformsAreSolidByColourMirroredAndGoneBehind() {
		Do("click Play", "run 2");
		GameObject platform = LastPlatform();
		// The halves sit 6 above the platform, and the half of the colour not in use is parked 100
		// below that.
		float top = platform.transform.position.y + 6;
		Assert.Equal((top - 100, top), (Y(platform, "Dark"), Y(platform, "Light")));
		Do("press F");
		Assert.Equal((top, top - 100), (Y(platform, "Dark"), Y(platform, "Light")));
		Do("run 1", "press F", "run 800");
		Assert.DoesNotContain(platform, Engine.objects);
		// Each sprite is 2.8 right of its platform, or 2.8 left when flipX is set.
		Assert.All(Engine.objects.Where(g => g.name == "Sprite").Select(g => g.transform), sprite =>
			Assert.Equal(sprite.gameObject.GetComponent<SpriteRenderer>().flipX ? -2.8 : 2.8, sprite.position.x - sprite.parent.position.x, 3));
	}

	[Fact]
	public void CollidersStayParkedWhileThePlayerIsInside() {
		Do("click Play", "run 30");
		// Platform at (100, -9): Dark is at x 97.2 and its top is -9 + 6 = -3, so a parked half is
		// at -103; the player is put where Dark would come up.
		GameObject platform = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/0"), new Vector3(100, -9, 0), Quaternion.identity);
		Do("run 1");
		Transform player = GameObject.Find("Player").transform;
		player.position = new Vector3(97.2f, -3, 0);
		Do("press F");
		// With the player inside the platform's trigger, Dark does not rise on the swap.
		Assert.Equal(-103, Y(platform, "Dark"), 3);
		Do("run 1", "press F");
		// Light can still be parked at -103 while the player is inside, but it does not come back
		// up.
		Assert.Equal(-103, Y(platform, "Light"), 3);
		player.position = new Vector3(97.2f, 20, 0);
		Do("run 2");
		// Once the player has left the trigger, the held half returns to -3.
		Assert.Equal(-3, Y(platform, "Light"), 3);
	}

	[Fact]
	public void JumpTwiceThenLandBeforeJumpingAgain() {
		Do("click Play", "run 30", "press Space");
		Rigidbody2D body = Get<Rigidbody2D>("Player");
		// State 1 after the first jump and 2 after the second; a third press in the air gives no
		// new jump speed, and landing resets the state to 0.
		Assert.Equal((1, 18.6f), (player.state, body.velocity.y));
		Do("run 5", "press Space");
		Assert.Equal((2, 18.6f), (player.state, body.velocity.y));
		Do("run 5", "press Space");
		Assert.NotEqual(18.6f, body.velocity.y);
		Do("run 100");
		Assert.Equal(0, player.state);
		// A frame must pass between two presses of the same key, because Input.last still holds
		// the key from the first press's frame.
		Do("press Space");
		Assert.Equal(18.6f, body.velocity.y);
	}

	[Fact]
	public void InvertSwitchesTheColour() {
		Do("click Play", "run 2", "press F");
		Assert.True(player.colourMode && Get<Animator>("Player").bools["animColour"]);
		Assert.Equal(1, Printed("sound invert 1"));
		Do("run 1", "press F");
		Assert.False(player.colourMode);
	}

	[Fact]
	public void FallingEndsTheRun() {
		Do("click Play");
		// Runs until state 3, the death state, with no spikes, so the player falls off the start
		// platform's end; the 800 frames only bound the loop.
		for (int frames = 0; player.state != 3 && frames < 800; frames++) Do("run 1");
		Assert.InRange(At("Player").y, -8, -7.2);
		Do("run 1");
		Assert.Equal(1, Printed("sound death 1"));
		Assert.NotNull(GameObject.Find("GameOver(Clone)"));
		Assert.Null(GameObject.Find("UI"));
		// After the death, the game-over canvas replaces the UI canvas and the player has no
		// collider left.
		Assert.Null(Get<Collider2D>("Player"));
	}

	[Fact]
	public void ScoreCountsOnePointEvery101Steps() {
		Do("click Play", "run 301");
		// Counting the click's frame as the first step, there are now 302 steps, and 302 / 101
		// gives 2; one more step makes 303 = 3 * 101.
		Assert.Equal("Score  2", Label("Score"));
		Do("run 1");
		Assert.Equal("Score  3", Label("Score"));
	}

	[Fact]
	public void ScoreLabelsAboveAThousand() {
		Do("click Play");
		score s = Get<score>("Score");
		// Each pair is a score value set directly and the label expected on the next frame.
		foreach (var (value, label) in new[] { (1000, "1000"), (1001, "WTF"), (1100, "WTF"), (1101, "??!?"), (1201, "$#%*!"), (1301, "!&*#?"), (1500, "IDK"), (1501, "GOD") }) {
			s.scoreInt = value;
			Do("run 1");
			Assert.Equal("Score  " + label, s.Text.text);
		}
	}

	[Fact]
	public void HighscoreKeptOnAnEqualOrHigherScoreOnly() {
		Do("click Play", "run 30");
		Spikes();
		// A first death at score 0 equals the stored highscore of 0, so "New highscore" is shown.
		Assert.Equal(3, player.state);
		Assert.NotNull(GameObject.Find("highscore"));
		Do("click Retry", "run 350");
		Spikes();
		Assert.Equal(3, PlayerPrefs.GetInt("highscore"));
		Do("click Retry", "run 30");
		Spikes();
		// A lower score shows no highscore label and leaves the stored 3 unchanged.
		Assert.Null(GameObject.Find("highscore"));
		Assert.Equal(3, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void GameOverPanelSlidesToTheCentre() {
		Do("click Play", "run 30");
		Spikes();
		float x = At("Panel").x;
		Do("run 1");
		// The panel moves 20 to the left each frame and stops at the centre, 0.
		Assert.Equal(x - 20, At("Panel").x);
		Do("run 60");
		Assert.Equal(0, At("Panel").x);
	}

	[Fact]
	public void SoundsPlayAtTheChosenVolumes() {
		// soundManager reads these every frame, so setting them before Play is enough.
		PlayerPrefs.SetInt("SFXVol", 5);
		PlayerPrefs.SetInt("musicVol", 3);
		Do("click Play", "run 30", "press Space");
		Spikes();
		Assert.Equal((1, 1, 1), (Printed("sound music 0.3"), Printed("sound jump 0.5"), Printed("sound death 0.5")));
		// The jump clip is still assigned to the effects source, while the death sound leaves the
		// clip unchanged, since PlayOneShot does not assign it.
		Assert.Equal("jump", Get<soundManager>("Sound").SFXSource.clip.name);
	}

	[Fact]
	public void ModButtonModesAtAndOffTheirLimits() {
		Do("click Settings");
		modButtonInt button = Get<modButtonInt>("musicUp");
		// Each row gives the mode, the current value of "x", req and the value expected after a
		// click with modif 1.
		foreach (var (mode, current, req, expected) in new[] {
				("notEqual", 9, 10, 10), ("notEqual", 10, 10, 10), ("moreThan", 9, 10, 10), ("moreThan", 10, 10, 10),
				("moreThanEqual", 10, 10, 11), ("moreThanEqual", 11, 10, 11), ("lessThan", 1, 0, 2), ("lessThan", 0, 0, 0),
				("lessThanEqual", 0, 0, 1), ("lessThanEqual", -1, 0, -1), ("setEqualTo", 7, 0, 1), ("unknown", 5, 5, 5) }) {
			PlayerPrefs.SetInt("x", current);
			int errors = Printed("sound error 1");
			button.CustomClick("x", mode, 1, req);
			// The error sound is expected exactly when the click leaves the value unchanged.
			Assert.Equal((expected, expected == current), (PlayerPrefs.GetInt("x"), Printed("sound error 1") > errors));
		}
	}
}
