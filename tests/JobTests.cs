/*
 * Runs each job the way a player would, through the start's scene. Every test builds a fresh scene
 * with console output captured, drives it with commands through Scene.Run, and checks the printed
 * lines or the stubs' state. The constructor builds the scene, and Dispose quits and deletes the
 * saved preferences file, so each test begins from the defaults. Restart quits and builds again
 * partway through a test, to check what carries over through PlayerPrefs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each job as a player runs it: the start's scene, driven by its commands.
public class JobTests : IDisposable {
	readonly StringWriter output = new StringWriter ();

	public JobTests () {
		// Output is redirected before Build, so the ad lines that print during startup are
		// captured too.
		Console.SetOut (output);
		Scene.Build ();
	}

	public void Dispose () {
		Scene.Run ("quit");
		File.Delete ("PlayerPrefs.txt");
	}

	// What the commands print.
	string Run (params string[] lines) {
		// Clearing the captured output first means the result holds only this batch's lines.
		output.GetStringBuilder ().Clear ();
		foreach (var line in lines) Scene.Run (line);
		return output.ToString ();
	}

	static Animation Avatar => GameObject.Find ("Avatar").animation;

	static void Restart () {
		Scene.Run ("quit");
		Scene.Build ();
	}

	[Fact]
	public void AvatarIdlesAtStartAndAfterAReaction () {
		Assert.True (Avatar.IsPlaying ("Idle"));
		// The touch's frame plus 14 frames of waiting makes 1.5 s. The assertion expects the
		// reaction to still be running here and Idle to return one frame later.
		Run ("touch 240 620", "wait 1.4");
		Assert.False (Avatar.IsPlaying ("Idle"));
		Run ("wait 0.1");
		Assert.True (Avatar.IsPlaying ("Idle"));
	}

	[Fact]
	public void TalksWhilePlayingBackAndListensAgainThreeSecondsAfter () {
		Run ("speak", "wait 2.9");
		Assert.True (Avatar.IsPlaying ("Talking"));
		Assert.False (JavaSide.listening);
		Run ("wait 0.1");
		Assert.True (JavaSide.listening);
		// Listening resumes once, not once more for each frame that Idle takes to fade out.
		var after = Run ("hush", "wait 1");
		Assert.Contains ("Avatar stops Talking", after);
		Assert.DoesNotContain ("listening", after);
	}

	[Theory]
	[InlineData (240, 620, "NoNoNo", "No", 1.5)]
	[InlineData (240, 420, "Falling", "Scream", 2.5)]
	[InlineData (360, 420, "NoNoNo", "No", 1.5)]
	[InlineData (120, 420, "NoNoNo", "No", 1.5)]
	[InlineData (280, 180, "OhNo", "Oops", 2)]
	[InlineData (200, 180, "OhNo", "Oops", 2)]
	public void TouchedPartPlaysItsReactionAndPausesListening (int x, int y, string clip, string sound, float length) {
		Assert.Matches ($"(?s)not listening.*plays {clip}.*sounds {sound}", Run ($"touch {x} {y}"));
		// Waiting one step short leaves one frame, so 1.5 gives wait 1.4, which is 14 frames, and
		// the following 0.1 is the last frame.
		Run ($"wait {length - 0.1f}");
		Assert.False (JavaSide.listening);
		Run ("wait 0.1");
		Assert.True (JavaSide.listening);
	}

	[Fact]
	public void BackgroundHeldFingerAndReplayingClipStartNothing () {
		// The point 20, 20 hits only the Background, and a held finger is sent with phase
		// Stationary instead of Began.
		Assert.DoesNotContain ("plays", Run ("touch 20 20", "touch 240 620 Stationary"));
		Run ("touch 240 620");
		// The right arm asks for NoNoNo while the head's NoNoNo is still playing, and the
		// assertion expects nothing new to start.
		Assert.DoesNotContain ("plays", Run ("touch 120 420"));
	}

	[Fact]
	public void AnimationButtonStopsTheSoundThenPlaysItsClipAndSound () {
		Assert.Matches ("(?s)sound stopped.*plays Falling.*sounds Giggle", Run ("click FallingButton"));
		var again = Run ("click FallingButton");
		Assert.Contains ("sound stopped", again);
		Assert.DoesNotContain ("plays", again);
	}

	[Fact]
	public void HatButtonWearsTheHatAndANewStartRestoresIt () {
		Assert.Contains ("Hat wears Green", Run ("click GreenHat"));
		Restart ();
		Assert.Equal ("Green", GameObject.Find ("Hat").renderer.material.name);
	}

	[Fact]
	public void FirstStartSavesTheDefaults () {
		// Quit runs OnDestroy and drops the cached preferences, so these reads load the file again
		// and show what was saved.
		Scene.Run ("quit");
		Assert.Equal (0, PlayerPrefs.GetInt ("HatIdx"));
		Assert.Equal ("true", PlayerPrefs.GetString ("Hat"));
	}

	[Theory]
	[InlineData ("false", false)]
	[InlineData ("maybe", true)]
	public void SavedHatValueHidesTheHatOrLeavesIt (string saved, bool shown) {
		PlayerPrefs.SetString ("Hat", saved);
		PlayerPrefs.Save ();
		Restart ();
		// Find sees only active objects, so a hidden hat gives null.
		Assert.Equal (shown, GameObject.Find ("Hat") != null);
	}

	[Fact]
	public void WindowAndBackdropOpenAndCloseTogether () {
		Assert.Matches ("(?s)Window shown.*Backdrop shown", Run ("click OpenButton"));
		Assert.Matches ("(?s)Window hidden.*CloseButton hidden.*Backdrop hidden", Run ("click CloseButton"));
	}

	[Fact]
	public void ListeningButtonsSwitchListeningAndNothingIsHeardWhileOff () {
		Run ("click StopListeningButton");
		Assert.False (JavaSide.listening);
		Assert.Contains ("nothing heard", Run ("speak", "wait 0.1"));
		Assert.True (Avatar.IsPlaying ("Idle"));
		Run ("click StartListeningButton");
		Assert.True (JavaSide.listening);
	}

	[Fact]
	public void AdsLoadAndShowOnStartAndGoOnQuit () {
		// This reads everything printed since the constructor, because the ads load and show
		// during Build.
		Assert.Matches ("(?s)banner ad shown at Top.*interstitial ad loaded.*interstitial ad shown", output.ToString ());
		Assert.Matches ("(?s)banner ad destroyed.*interstitial ad destroyed", Run ("quit"));
	}

	[Fact]
	public void BackKeyShowsTheAppBrainInterstitial () {
		Assert.DoesNotContain ("AppBrain interstitial", Run ("key Menu"));
		// Escape is the key Unity reports for Android's back button, while Menu is expected not to
		// show the interstitial.
		Assert.Contains ("AppBrain interstitial shown", Run ("key Escape"));
	}
}
