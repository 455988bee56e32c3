/*
 * When clicked, plays one configured animation with an optional sound, pausing native listening
 * for the clip's length and resuming it afterward. Start must create the Java class before any
 * click.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimation : MonoBehaviour {

	public GameObject avatar;
	public string animation;
	public int audioClipIndex;

	public AudioClip audioClip1;
	public AudioClip audioClip2;

	public AudioSource audioSource;

	AndroidJavaClass audioRecorderActivityJavaClass;

	// Use this for initialization
	void Start () {
		audioRecorderActivityJavaClass = 
			new AndroidJavaClass("com.starlight.talkingmouse.TalkingAlfieUnityPlayerNativeActivity");
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnClick(){
		Debug.Log("PlayAnim");
		StartCoroutine (PlayAnim ());
	}
	
	public IEnumerator PlayAnim() {
		Debug.Log("animation");
		// This stops the previous sound before the already-playing check, so a click during the
		// same clip silences it without restarting it.
		audioSource.Stop();
		if( ! avatar.animation.IsPlaying(animation)){
			audioRecorderActivityJavaClass.CallStatic("stopListening");
			avatar.animation.CrossFade(animation);	
			
			if(audioClipIndex == 1){
				audioSource.PlayOneShot(audioClip1);
			}else if(audioClipIndex == 2){
				audioSource.PlayOneShot(audioClip2);
			}
			
			yield return new WaitForSeconds(avatar.animation.GetClip(animation).length);
			audioRecorderActivityJavaClass.CallStatic("startListening");
		}
	}
}
