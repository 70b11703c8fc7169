/*
 * Plays the game through a Host that opens scenes and runs command lines such as click, down,
 * move, up, touch, key and wait. Each test then checks the loaded scene, GameV's static fields,
 * PlayerPrefs, the listed screen or the engine's objects. New resets the static game fields,
 * deletes one fixed prefs file in the temp folder and builds a fresh Host, so tests that use the
 * host or prefs call New or Open first. Throw, ThrowOnFloor and Clear build the command sequences
 * for throwing and knocking cans down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state (GameV, Fases, Stars), and the engine is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as a player does: a scene from example/'s build list and the command
/// lines that `dotnet run --project example` takes; then it reads what the game left.
/// </summary>
public class GameTests {
	/// <summary>
	/// Null until New or Open runs, and replaced on each call, so every helper that uses host needs
	/// one of them first.
	/// </summary>
	Host host;
	/// <summary>
	/// xUnit makes a new instance of the class for each test, so this writer holds only the current
	/// test's output, which is searched whole, as for the Rate Us url.
	/// </summary>
	StringWriter output = new StringWriter();

	// Fresh prefs and game state.
	void New (string mode = "level", string dificulty = "easy") {
		GameV.mode = mode;
		GameV.dificulty = dificulty;
		GameV.pontos = 0;
		// These fields are static, so without these resets values left by an earlier test would
		// carry into the next.
		GameV.sound = GameV.music = GameV.menukey = false;
		GameV.recordeasy = GameV.recordhard = 0;
		Fases.nextlevel = false;
		// A fixed path in the temp folder, deleted before the Host is built so that no saved prefs
		// carry over; File.Delete does nothing when the file is absent.
		string prefs = Path.Combine(Path.GetTempPath(), "game-tests.prefs");
		File.Delete(prefs);
		host = new Host(output, prefs);
	}

	/// <summary>
	/// Resets first, which deletes any prefs set beforehand; tests that seed prefs call New, set
	/// them, then call host.Open themselves.
	/// </summary>
	void Open (string scene, string mode = "level", string dificulty = "easy") {
		New(mode, dificulty);
		host.Open(scene);
	}

	void Run (params string[] lines) {
		foreach (string line in lines) host.Run(line);
	}

	static string Scene { get { return Application.loadedLevelName; } }
	/// <summary>
	/// Null when no ball clone exists, and Velocity then throws a NullReferenceException.
	/// </summary>
	static GameObject Ball { get { return GameObject.Find("Bola_Tennis(Clone)"); } }
	static Vector3 Velocity { get { return Ball.rigidbody.velocity; } }
	/// <summary>
	/// Matches one whole line of the screen listing exactly, not a substring of it.
	/// </summary>
	bool Shows (string line) { return host.Show().Contains(line); }

	static int StarsNear (string stage, float distance) {
		Vector3 at = GameObject.Find(stage).transform.position;
		// Counts star clones whose centre lies closer than distance to the object named stage.
		return Engine.Objects().Count(g => g.name == "Estrela(Clone)" && (g.transform.position - at).magnitude < distance);
	}

	// The ball comes in the frame after its stage starts.
	void Throw (string at = "Lata2", string hold = "0.4") {
		// The wait between move and up is the hold time, which the angle tests set to 0 and 3
		// seconds.
		Run("wait 0.1", "down Bola_Tennis(Clone)", "move " + at, "wait " + hold, "up");
	}

	// Throws the balls, each but the last onto the floor, then knocks the four cans down.
	void Clear (int balls) {
		// Clear(2) sends one ball to the floor and throws a second, so two balls are used before
		// the cans fall.
		ThrowOnFloor(balls - 1);
		Throw();
		for (int i = 1; i <= 4; i++) Run("touch Lata" + i + " Floor");
	}

	void ThrowOnFloor (int balls) {
		for (int b = 0; b < balls; b++) {
			Throw();
			// Each ball is put on the floor before the next Throw looks up a ball clone by name
			// again.
			Run("touch Bola_Tennis(Clone) Floor");
		}
	}

	// What the player does

	[Theory]
	[InlineData("level", "Fases")]
	[InlineData("survival", "Fase1")]
	public void MenuStartOpensStageSelectOrFirstStage (string mode, string scene) {
		Open("Menu", mode);
		Run("click Start");
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void MenuReadsAndSwitchesSettings () {
		New();
		// Seeded between New and host.Open, since Open would delete them.
		PlayerPrefs.SetString("music", "True");
		PlayerPrefs.SetString("sound", "False");
		PlayerPrefs.SetFloat("recordeasy", 40);
		PlayerPrefs.SetFloat("recordhard", 70);
		host.Open("Menu");
		Assert.True(GameV.music && !GameV.sound && GameV.recordeasy == 40 && GameV.recordhard == 70);
		// A button's label shows the current state, so clicking "Sound: Off" turns sound on and
		// relabels the button "Sound: On".
		Run("click Sound: Off", "click Music: On");
		Assert.True(GameV.sound && !GameV.music && Shows("button Sound: On") && Shows("button Music: Off"));
		Run("click Rate Us");
		Assert.Contains("url https://play.google.com/store/apps/details?id=", output.ToString());
		// Clicking the label naming the current value switches to the other one: easy to hard,
		// level to survival.
		Run("click Options", "click Difficulty: easy", "click Mode: level");
		Assert.Equal("hard", GameV.dificulty);
		Assert.Equal("survival", GameV.mode);
		Run("click Credits");
		Assert.Contains(host.Show(), line => line.StartsWith("label "));
		Assert.Empty(Engine.errors);
		// Two Backs are needed before the Start button shows again.
		Run("click Back", "click Back");
		Assert.True(Shows("button Start"));
		Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void StageSelectShowsStarsTurnsAndRollsToStage () {
		New();
		PlayerPrefs.SetInt("Fase1", 3);
		PlayerPrefs.SetInt("Fase12", 2);
		host.Open("Fases");
		// The wait lets the stage select roll to its stage before the stars are counted.
		Run("wait 2");
		Assert.Equal(3, StarsNear("1", 0.7f));
		Run("click Next11", "wait 2");
		Assert.Equal(2, StarsNear("12", 0.7f));
		Run("click Previus10", "wait 2");
		Assert.Equal(3, StarsNear("1", 0.7f));
		// Only three stars exist in total, so the two drawn for stage 12 are gone once the select
		// has rolled back to stage 1.
		Assert.Equal(3, Engine.Objects().Count(g => g.name == "Estrela(Clone)"));
		// The scene changes only after a delay: still Fases after 0.1 s, Fase1 after a further
		// second.
		Run("click 1", "wait 0.1");
		Assert.Equal("Fases", Scene);
		Run("wait 1");
		Assert.Equal("Fase1", Scene);
	}

	[Theory]
	[InlineData("Fases", "Faseb", "click Next11", "click Next21", "click Next31")]
	[InlineData("Fases", "Menu", "key Escape")]
	[InlineData("Faseb", "Fases", "click Voltar")]
	[InlineData("Faseb", "Menu", "key Escape")]
	public void SelectScreensLeadOn (string scene, string leadsTo, params string[] lines) {
		Open(scene);
		Run(lines);
		Assert.Equal(leadsTo, Scene);
	}

	[Fact]
	public void SecondSelectShowsStarsAndOpensPlayedStage () {
		New();
		PlayerPrefs.SetInt("Fase31", 2);
		host.Open("Faseb");
		Run("wait 2");
		Assert.Equal(2, StarsNear("31", 2.6f));
		Run("click 31");
		Assert.Equal("Fase31", Scene);
	}

	[Fact]
	public void OlderSelectDrawsSavedStarsAndOpensPlayedStage () {
		New();
		PlayerPrefs.SetInt("Fase2", 2);
		PlayerPrefs.SetInt("Fase3", 0);
		host.Open("Selection");
		List<string> screen = host.Show();
		Assert.Equal(2, screen.Count(line => line == "texture stars"));
		Assert.Equal(1, screen.Count(line => line == "texture starfail"));
		Run("click Fase2");
		Assert.Equal("Fase2", Scene);
	}

	[Fact]
	public void BallIsGrabbedDraggedAndThrown () {
		Open("Fase1");
		Run("down Bola_Tennis(Clone)", "move 60 200");
		Assert.Equal(-1.35f, Ball.transform.position.x, 3);
		Run("move Lata2", "wait 0.4", "up");
		Assert.True(Velocity.y > 0 && Velocity.z > 0);
		Assert.Equal(1, GameV.bolasjogadas);
	}

	[Fact]
	public void EachFallenCanCountsOnce () {
		Open("Fase1");
		// Each touch is sent twice and the second must change nothing, so each can lowers lata by
		// one and raises pontos by one.
		Run("touch Lata1 Floor", "touch Lata1 Floor");
		Assert.True(GameV.lata == 3 && GameV.pontos == 1);
		Run("touch Lata2 FailSafe", "touch Lata2 FailSafe");
		Assert.True(GameV.lata == 2 && GameV.pontos == 2);
		// Lata1 has already counted, so the drop to 1 comes from Lata3, the can named second.
		Run("touch Lata1 Lata3", "touch Lata1 Lata3");
		Assert.True(GameV.lata == 1 && GameV.pontos == 3);
		Run("touch Mesa Floor", "touch Mesa Lata4", "touch Mesa Lata4");
		Assert.Equal(0, GameV.lata);
	}

	[Fact]
	public void LevelCompleteSavesBetterStarsAndFlagsLeadOn () {
		New();
		PlayerPrefs.SetInt("Fase1", 3);
		host.Open("Fase1");
		// Two balls on Fase1 show two star clones, but the saved 3 stays, since only a better
		// result is saved.
		Clear(2);
		Assert.Equal(2, Engine.Objects().Count(g => g.name == "Estrela(Clone)"));
		Assert.Equal(3, PlayerPrefs.GetInt("Fase1"));
		Run("click BandeirinhaRestart");
		Assert.True(Scene == "Fase1" && GameV.bolasjogadas == 0);
		Clear(1);
		Run("click BandeirinhaNext");
		Assert.Equal("Fase2", Scene);
		Clear(1);
		Assert.Equal(3, PlayerPrefs.GetInt("Fase2"));
		Run("click BandeirinhaMenu");
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void SurvivalCarriesPointsOnAndKeepsRecord () {
		Open("Fase1", "survival");
		Clear(1);
		Assert.Equal("Fase2", Scene);
		// In survival one ball clears Fase1, scores 94 and loads Fase2 with no flags to click.
		Assert.Equal(94, GameV.pontos);
		ThrowOnFloor(10);
		// After all ten balls reach the floor, the 3.5 s wait lets the end screen show points and
		// record.
		Run("wait 3.5");
		Assert.True(Shows("text Points: 94") && Shows("text Record: 94"));
		// Saved under recordeasy because the difficulty is easy.
		Assert.Equal(94, PlayerPrefs.GetFloat("recordeasy"));
		Run("click BandeirinhaRestart");
		Assert.True(Scene == "Fase1" && GameV.pontos == 0);
	}

	[Fact]
	public void LastBallOnFloorBringsEndMenuOnceCansAreStill () {
		Open("Fase3");
		ThrowOnFloor(10);
		// At 2 s the end menu is not shown yet; after a further 1.5 s its restart flag can be
		// clicked.
		Run("wait 2");
		Assert.Null(GameObject.Find("BandeirinhaRestart"));
		Run("wait 1.5", "click BandeirinhaRestart");
		Assert.True(Scene == "Fase3" && GameV.bolasjogadas == 0);
	}

	[Fact]
	public void GlassBreaksAndBarrelExplodes () {
		Open("Fase1");
		Throw();
		Vector3 v = Velocity;
		Run("touch Bola_Tennis(Clone) Copo");
		Assert.Null(GameObject.Find("Copo"));
		// The shard's velocity is half the ball's velocity before the hit, compared with Vector3's
		// 1e-5 tolerance.
		Assert.Equal(v / 2, GameObject.Find("Caco1").rigidbody.velocity);
		Run("touch Bola_Tennis(Clone) Barril");
		AudioSource boom = GameObject.Find("Barril").audio;
		// Sound starts off, so the barrel's AudioSource does not play; once soundOff turns sound
		// on, a second hit plays it.
		Assert.False(boom.isPlaying);
		Assert.NotNull(GameObject.Find("Explosao(Clone)"));
		Assert.True(GameObject.Find("Lata3").rigidbody.velocity.z < 0);
		Run("click soundOff", "touch Bola_Tennis(Clone) Barril");
		Assert.True(boom.isPlaying);
	}

	[Theory]
	[InlineData("level", "box Level: 1  Balls: 10", "Fases", 0)]
	[InlineData("survival", "box Points: 0  Balls: 10", "Menu", 12)]
	public void StageScreenSwitchesSoundAndLeaves (string mode, string box, string leadsTo, float record) {
		// calls is static, so it is cleared first and Assert.Single sees only this stage's
		// setupAdsStatic call.
		AndroidJavaClass.calls.Clear();
		Open("Fase1", mode);
		Assert.True(Shows(box));
		Assert.EndsWith(".setupAdsStatic", Assert.Single(AndroidJavaClass.calls));
		Run("click musicOff", "click soundOff");
		Assert.True(GameV.music && GameV.sound && GameObject.Find("Musica").audio.enabled);
		Assert.True(Shows("button musicOn") && Shows("button soundOn"));
		Run("key Menu");
		Assert.True(Shows("button Main Menu"));
		// Set just before leaving, so survival, which leads to Menu, saves 12, while level mode
		// leaves the saved record at 0.
		GameV.recordeasy = 12;
		Run("key Escape");
		Assert.Equal(leadsTo, Scene);
		Assert.Equal("True", PlayerPrefs.GetString("music"));
		Assert.Equal("True", PlayerPrefs.GetString("sound"));
		Assert.Equal(record, PlayerPrefs.GetFloat("recordeasy"));
	}

	[Fact]
	public void SavedSettingsComeBack () {
		// Runs without New, using only SaveLoad and a temp file.
		string file = Path.GetTempFileName();
		GameV.sound = true;
		GameV.music = false;
		SaveLoad.Save(file);
		GameV.sound = false;
		GameV.music = true;
		SaveLoad.Load(file);
		Assert.True(GameV.sound && !GameV.music);
		Assert.Throws<FileNotFoundException>(() => SaveLoad.Load(file + ".missing"));
		VersionDeserializationBinder binder = new VersionDeserializationBinder();
		// The binder maps SaveData from an assembly of another version to the local SaveData type,
		// and gives null for an empty assembly name.
		Assert.Equal(typeof(SaveData), binder.BindToType("Another, Version=9.9.9.9", "SaveData"));
		Assert.Null(binder.BindToType("", "SaveData"));
		File.Delete(file);
	}

	// Faults mended in the scripts

	[Fact]
	public void FirstStartOfMenuHasSoundAndMusicOff () {
		New();
		// Both set true before Open; with no prefs saved, opening the menu turns them off.
		GameV.sound = GameV.music = true;
		host.Open("Menu");
		Assert.Empty(Engine.errors);
		Assert.False(GameV.sound || GameV.music);
	}

	[Fact]
	public void LowerSurvivalScoreKeepsSavedHardRecord () {
		New();
		PlayerPrefs.SetFloat("recordhard", 500);
		host.Open("Menu");
		// Options switches to hard and survival, and Start in survival goes straight to Fase1.
		Run("click Options", "click Difficulty: easy", "click Mode: level", "click Back", "click Start");
		ThrowOnFloor(10);
		Run("wait 3.5");
		// A score below 500 leaves both the shown record and recordhard at 500.
		Assert.True(Shows("text Record: 500"));
		Assert.Equal(500, PlayerPrefs.GetFloat("recordhard"));
	}

	[Fact]
	public void ThrowGoesWhereItIsAimed () {
		Open("Fase1");
		Throw("Lata3");
		// A ratio of x to z speed near 1 means the horizontal direction lies about 45 degrees
		// between the x and z axes.
		Assert.InRange(Velocity.x / Velocity.z, 0.95f, 1.05f);
	}

	// Released on itself, a hard throw has no speed and gets no force: the ball is frozen again.
	[Fact]
	public void BallLeftUnthrownCanBeGrabbedAgain () {
		Open("Fase1", "level", "hard");
		Run("wait 0.1", "down Bola_Tennis(Clone)", "move Lata2", "move Bola_Tennis(Clone)", "up", "wait 0.6");
		Assert.Equal(Vector3.zero, Velocity);
		Throw();
		// The count is 1 after the next throw, so the first release did not count.
		Assert.Equal(1, GameV.bolasjogadas);
	}

	// Rules that play rests on

	[Theory]
	[InlineData(1, 1, 3)]
	[InlineData(1, 2, 2)]
	[InlineData(2, 2, 3)]
	[InlineData(3, 3, 3)]
	[InlineData(9, 3, 1)]
	[InlineData(2, 3, 2)]
	[InlineData(21, 4, 3)]
	[InlineData(3, 4, 2)]
	[InlineData(2, 4, 1)]
	[InlineData(21, 5, 3)]
	[InlineData(42, 5, 2)]
	[InlineData(2, 5, 1)]
	[InlineData(25, 6, 3)]
	[InlineData(21, 6, 2)]
	[InlineData(2, 6, 1)]
	[InlineData(25, 7, 3)]
	[InlineData(45, 7, 2)]
	[InlineData(2, 7, 1)]
	[InlineData(25, 8, 2)]
	[InlineData(2, 8, 1)]
	[InlineData(2, 9, 1)]
	[InlineData(2, 10, 0)]
	public void StarsFollowBallsUsedAndStage (int stage, int balls, int stars) {
		// Rows read stage, balls used, stars saved: three balls give 3 stars on Fase3 but 1 on
		// Fase9, and Fase2 with all ten balls gives 0.
		Open("Fase" + stage);
		Clear(balls);
		Assert.Equal(stars, PlayerPrefs.GetInt("Fase" + stage));
	}

	[Theory]
	[InlineData("Fases", "1", "Fase1")]
	[InlineData("Fases", "2", "Fases")]
	[InlineData("Faseb", "32", "Faseb")]
	[InlineData("Selection", "Fase1", "Fase1")]
	[InlineData("Selection", "Fase2", "Selection")]
	public void UnplayedStagesAreLockedButTheFirst (string scene, string stage, string leadsTo) {
		Open(scene);
		// With fresh prefs, stage 1 opens from Fases and from Selection, while 2, 32 and Fase2
		// leave the scene unchanged after the wait.
		Run("click " + stage, "wait 1");
		Assert.Equal(leadsTo, Scene);
	}

	// A point on the back of the table, far enough for the lowest angle.
	[Theory]
	[InlineData("0", 10)]
	[InlineData("3", 70)]
	public void EasyThrowAngleFollowsHoldWithinLimits (string hold, double degrees) {
		Open("Fase1");
		// Holding 0 s gives the least angle, 10 degrees, and 3 s the greatest, 70 degrees.
		Throw("240 586", hold);
		Vector3 v = Velocity;
		// Elevation is atan2 of vertical over horizontal speed, turned into degrees and matched to
		// one decimal place.
		Assert.Equal(degrees, Math.Atan2(v.y, Math.Sqrt(v.x * v.x + v.z * v.z)) * 180 / Math.PI, 1);
	}

	// A quick flick's error is large enough that some throws are held at the least speed, 1.
	[Fact]
	public void QuickHardFlickIsNeverSlowerThanOne () {
		List<float> speeds = new List<float>();
		// Twenty quick hard throws over two stages, whose least speed must be 1 within 0.001.
		for (int stage = 1; stage <= 2; stage++) {
			Open("Fase" + stage, "level", "hard");
			for (int b = 0; b < 10; b++) {
				Throw("240 586", "0");
				speeds.Add(Velocity.magnitude);
				Run("touch Bola_Tennis(Clone) Floor");
			}
		}
		Assert.InRange(speeds.Min(), 0.999f, 1.001f);
	}

	[Fact]
	public void OnlyAFrozenBallReleasedAboveTheLineCounts () {
		Open("Fase1");
		Run("down Bola_Tennis(Clone)", "move Lata2", "move 240 300", "up");
		Assert.Equal(0, GameV.bolasjogadas);
		// The first ball was released without counting, and a Throw of that same ball counts
		// nothing either.
		Throw();
		Assert.Equal(0, GameV.bolasjogadas);
	}

	[Theory]
	[InlineData("Mesa")]
	[InlineData("Floor")]
	public void PendulumCanComesOffItsRope (string other) {
		Open("Fase1");
		Run("touch Lata4 " + other);
		Assert.Null(GameObject.Find("Lata4").transform.parent);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(10, true)]
	public void BallStoppedOnLedgeIsReplacedWhileBallsRemain (int balls, bool endMenu) {
		Open("Fase1");
		ThrowOnFloor(balls - 1);
		Throw();
		GameObject thrown = Ball;
		// With balls left, a new clone replaces the ball stopped on the ledge; after the tenth
		// ball, the end menu shows instead.
		Run("touch Bola_Tennis(Clone) Borda", "wait 0.5");
		Assert.Equal(endMenu, GameObject.Find("BandeirinhaMenu") != null);
		Assert.Equal(!endMenu, Ball != null && Ball != thrown);
	}
}
