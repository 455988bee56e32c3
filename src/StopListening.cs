using UnityEngine;

public class StopListening : MonoBehaviour {

	
	AndroidJavaClass audioRecorderActivityJavaClass;
	
	

	// Use this for initialization
	void Start () {
		audioRecorderActivityJavaClass = 
			new AndroidJavaClass("com.starlight.talkingmouse.TalkingAlfieUnityPlayerNativeActivity");
	}
	
	/// <summary>
	/// Pauses native listening until startListening is called again.
	/// </summary>
	void OnClick () {
		Debug.Log("StopListening called");
		audioRecorderActivityJavaClass.CallStatic("stopListening");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
