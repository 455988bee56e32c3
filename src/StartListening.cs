using UnityEngine;

public class StartListening : MonoBehaviour {

	AndroidJavaClass audioRecorderActivityJavaClass;

	// Use this for initialization
	void Start () {
		audioRecorderActivityJavaClass = 
			new AndroidJavaClass("com.starlight.talkingmouse.TalkingAlfieUnityPlayerNativeActivity");
	}

	/// <summary>
	/// Resumes native listening, the same call made after reaction clips finish.
	/// </summary>
	void OnClick () {
		Debug.Log("StartListening called");
		audioRecorderActivityJavaClass.CallStatic("startListening");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
