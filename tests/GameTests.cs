// Plays through the scenes of example/; one class, so one test at a time.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// One temp file for all tests; Play(false) deletes it, so the saved clears start empty.
	/// </summary>
	static readonly string prefs = Path.GetTempFileName();

	// A new start of the program; the saved clears go unless kept.
	static string Play(bool keep, params string[] lines) {
		foreach (System.Type t in new[] { typeof(SoundManager), typeof(StaticParameter) }) {
			// Clears the static instance fields, so the next Start makes new singletons instead of
			// reusing an earlier test's.
			t.GetField("instance", PlayerLoop.All).SetValue(null, null);
		}
		if (!keep) {
			File.Delete(prefs);
		}
		PreviewLabs.PlayerPrefs.Path = prefs;
		// Scene objects, the quit flag and the time scale, which WindowSlidesWhilePaused sets to
		// 0, are reset before the new start.
		PlayerLoop.objects.Clear();
		PlayerLoop.quit = false;
		Time.timeScale = 1;
		Game.Start();
		return Run(lines);
	}

	/// <summary>
	/// Only the last line's output is returned; the earlier outputs are dropped.
	/// </summary>
	static string Run(params string[] lines) => lines.Aggregate("", (s, l) => Game.Run(l));

	static string Stage(int id, params string[] lines) {
		Play(false);
		StaticParameter.Instance.currentStageId = id;
		// The two Prepends put click StageSelect first, then wait 1, then the given lines.
		return Run(lines.Prepend("wait 1").Prepend("click StageSelect").ToArray());
	}

	/// <summary>
	/// Opens the stage select at stage 1, clicks the button of the given id and waits a second
	/// before the given lines.
	/// </summary>
	static string Level(int id, params string[] lines) => Stage(1, lines.Prepend("wait 1").Prepend("click Stage" + id).ToArray());

	[Fact]
	public void TitleStartsWithBgmAndAdWithoutFade() {
		Assert.StartsWith("TitleScene | cover 0 | StageSelect enabled | SoundOn enabled | SoundOff disabled | bgm TITLE playing at 0.5", Play(false, "wait 0"));
		Assert.True(AdBannerObserver.initialized);
	}

	[Fact]
	public void StageSelectClickFadesOnceThenLoads() {
		// A fade adds (1/60) / 0.5 = 1/30 per frame, so after two waits of 12 frames the cover is
		// at 24/30 = 0.8; the third wait brings it to 1, which loads the scene.
		Assert.StartsWith("TitleScene | cover 0.8 ", Play(false, "click StageSelect", "wait 0.2", "click StageSelect", "wait 0.2"));
		Assert.StartsWith("StageSelectScene", Run("wait 0.2"));
	}

	[Fact]
	public void SoundMutesAndSwapsButtonsAlsoBackOnTitle() {
		Assert.Contains("SoundOn disabled | SoundOff enabled | bgm TITLE playing at 0, se at 0", Play(false, "click SoundOn"));
		Assert.Contains("SoundOn disabled | SoundOff enabled", Run("click StageSelect", "wait 1", "key Escape", "wait 1"));
		Assert.Matches("at 0.5, se at 0.5 .* SoundOn enabled . SoundOff disabled", Run("click SoundOff"));
	}

	[Fact]
	public void EscapeOnTitleQuits() {
		Play(false, "key Escape");
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void StageSelectScrollsToPage() {
		Assert.Contains("bgm TITLE playing at 0.5, se at 0.5 | cover 0 | scroll 0 | Right enabled | Left disabled", Stage(8));
		Assert.Contains("scroll 1 | Right disabled | Left enabled", Stage(33));
	}

	[Fact]
	public void StageButtonOpensItsStage() {
		Assert.Contains("StageId1 1 | StageId2 2 | Rest0 1 | Rest1 1 | Rest2 0", Level(12));
	}

	[Fact]
	public void EscapeOnStageSelectFadesInTitle() {
		// 0.77 fits a fade out started in the Escape frame, which already steps 1/30 there and so
		// loads at frame 30, followed by seven of the 36 waited frames fading in from 1: 1 - 7/30
		// ≈ 0.77.
		Assert.Matches("^TitleScene .* cover 0.77 ", Stage(1, "key Escape", "wait 0.6"));
	}

	[Fact]
	public void ArrowsStepScrollWithPauseAndLimits() {
		Assert.Contains("scroll 0.15 | Right enabled | Left disabled", Stage(1, "click Right", "wait 0.4", "click Right"));
		Assert.Contains("scroll 0.85 | Right disabled | Left enabled", Stage(40, "click Right", "click Left", "click Left"));
	}

	[Fact]
	public void GameShowsStageAndPutsPrefabUnderParent() {
		Resources.Add("Stages/s05", new GameObject("s05"));
		Assert.Contains("| StageId1 5 | Rest0 3 | Rest1 0 |", Level(5));
		Assert.Equal("StageData", Game.Find("s05(Clone)").transform.parent.gameObject.name);
	}

	[Fact]
	public void FixedCatsCountDownPerType() {
		Level(12);
		// The pattern starts with the result of the second call, since Run returns only the last
		// line's output.
		Assert.Matches("^returned False\n.* Rest0 0 . Rest1 1 ", Run("call Stage OnFixedCat 0", "call Stage OnFixedCat 0"));
		Assert.StartsWith("returned True", Run("call Stage OnFixedCat 1"));
		Assert.Contains("Rest0 1 | Rest1 0", Run("call Stage OnDeleteFixedCat 0", "call Stage OnDeleteFixedCat 0"));
	}

	[Fact]
	public void SoundManagerPlaysInTurnAndKeepsLevelWhileMuted() {
		Play(false, "call SoundManager PlayBGM TITLE False");
		Assert.True(SoundManager.Instance.bgmPlayer.loop);
		Assert.Contains("GAME playing at 0.5, se at 0.5 CATVOICE3 CATVOICE1 CATVOICE2", Run("call SoundManager PlayBGM GAME False", "call SoundManager PlaySE CATVOICE1", "call SoundManager PlaySE CATVOICE2", "call SoundManager PlaySE CATVOICE3"));
		Assert.Contains("GAME stopped at 0,", Run("call SoundManager StopBGM", "click SoundOn", "call SoundManager.Instance SetBGMVolume 0.2"));
		Assert.Contains("at 0.2,", Run("click SoundOff"));
	}

	[Fact]
	public void SavedClearsStampAfterRestart() {
		Play(false, "call StaticParameter.Instance.stageClearFlags Set 7 True", "call StaticParameter Flush");
		// Keeping the file lets the flushed clear of stage 7 be read again; it must be the only
		// stamp shown.
		Assert.Equal(new[] { "stamp 7" }, Play(true, "click StageSelect", "wait 1").Split(" | ").Where(s => s.StartsWith("stamp")));
	}

	[Fact]
	public void WindowSlidesWhilePaused() {
		Level(1, "call Time set_timeScale 0", "call Window MoveOn", "wait 1.5", "call Window MoveOff", "wait 0.5");
		// Compared to one decimal place.
		Assert.Equal(-562.5f, Game.Find("Window").transform.localPosition.y, 1);
		Assert.Contains("Window at (0, -600, 0)", Run("wait 0.5"));
	}

	[Fact]
	public void SleeplessWakesBody() {
		// 0.02 seconds round to a single frame.
		Assert.Contains("Body awake", Level(1, "call Body Sleep", "wait 0.02"));
	}

	[Fact]
	public void NumberShowsOnlyItsDigit() {
		Level(1, "call Rest0 SetNumber 7");
		Assert.Single(Game.Find("Rest0").GetComponent<Number>().numberObjects, d => d.active && d.name == "7");
	}
}
