// Stand-in for the app's own Java side, with the phone's microphone and voice playback, which the
// scripts reach through AndroidJavaClass. The start's speak and hush are the player's voice.
using System;

public static class JavaSide {
	public static bool listening = true, playing;

	public static bool isAppPlaying () => playing;

	public static void startListening () {
		listening = true;
		Console.WriteLine ("listening");
	}

	public static void stopListening () {
		listening = false;
		Console.WriteLine ("not listening");
	}

	// What it hears while listening, it plays back until Hush.
	public static void Speak () {
		if (!listening) {
			Console.WriteLine ("nothing heard");
			return;
		}
		stopListening ();
		playing = true;
		Console.WriteLine ("playing back what it heard");
	}

	public static void Hush () {
		playing = false;
		Console.WriteLine ("playback ended");
	}
}
