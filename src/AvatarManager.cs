/*
 * Drives a character's animation from two inputs: a native Android class that is polled every
 * frame for whether audio is playing, and touches raycast onto tagged body parts. While the native
 * side reports playing and the avatar is idle, the looping Talking clip is crossfaded in; when
 * playback ends, Talking is stopped. A touch starts a coroutine that pauses native listening,
 * crossfades to a reaction clip with a matching sound, waits for the clip's length and then
 * resumes listening. Start must run before Update, because Update uses the Java class that Start
 * creates.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class AvatarManager : MonoBehaviour {

	/// <summary>
	/// Its legacy Animation component holds the Idle, Talking, NoNoNo, Falling and OhNo clips,
	/// which this class plays by name.
	/// </summary>
	public GameObject avatar;
	/// <summary>
	/// Update overwrites this from the native side every frame, so the false set in PlayAnimation
	/// only lasts until the next frame.
	/// </summary>
	private bool isPlaying;

	/// <summary>
	/// PlayAnimation picks one of these by index 1 to 4. Head and arms use 1, legs use 3 and spine
	/// uses 4.
	/// </summary>
	public AudioClip audioClip1;
	public AudioClip audioClip2;
	public AudioClip audioClip3;
    public AudioClip audioClip4;
	
	AndroidJavaClass audioRecorderActivityJavaClass;
	
	
	// Use this for initialization
	void Start () {
		AndroidJNI.AttachCurrentThread();// Attach the new thread to current Java VM
		audioRecorderActivityJavaClass = 
			new AndroidJavaClass("com.starlight.talkingmouse.TalkingAlfieUnityPlayerNativeActivity");
		
		// Because Talking loops, it keeps playing for as long as playback is reported, and Update
		// has to stop it when playback ends.
		avatar.animation["Talking"].wrapMode = WrapMode.Loop;
	}
	
	
	// Update is called once per frame
	void Update () {
		// When a non-looping reaction clip finishes, nothing is playing, so the avatar falls back
		// to Idle here.
		if(!avatar.animation.isPlaying){
			PlayIdleAnim();
		}
		
		isPlaying = audioRecorderActivityJavaClass.CallStatic<bool>("isAppPlaying");
		
		if (isPlaying) {
			if(avatar.animation.IsPlaying("Idle") && !avatar.animation.IsPlaying("Talking")){
				// Starting only from Idle keeps a touch reaction that is already playing from
				// being cut off; Idle still plays while it fades out into Talking.
				StartCoroutine(PlayTalkAnim());
			}
		} else {
			isPlaying = false;
			
			// Stop with no argument halts every clip, and the next Update then re-queues Idle.
			if(avatar.animation.IsPlaying("Talking")){
				avatar.animation.Stop();
			}
			
		}

		RaycastHit hit = new RaycastHit();
		// Each touch that begins this frame is tested on its own, so two fingers landing together
		// can start two reaction coroutines.
		for (var i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase.Equals(TouchPhase.Began)) {
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				
				if (Physics.Raycast(ray, out hit)) {
					
					// Both leg tags map to OhNo, and a hit on any other tag does nothing.
					if (hit.transform.tag == "Avatar_Head") {
						Debug.Log("touched Avatar Head !"); 
						StartCoroutine (PlayHeadAnim());
						
					} else if (hit.transform.tag == "Avatar_Spine") {
						Debug.Log("touched Avatar Spine!"); 
						StartCoroutine (PlayBodyAnim());
						
					} else if (hit.transform.tag ==  "Avatar_LeftArm") {
						Debug.Log("touched Avatar Left Arm!"); 
						StartCoroutine(PlayLeftArmAnim());
						
					} else if (hit.transform.tag == "Avatar_RightArm") {
						Debug.Log("touched Avatar Right Arm!"); 
						StartCoroutine(PlayRightArmAnim());	
						
					} else if (hit.transform.tag == "Avatar_LeftLeg") {
						Debug.Log("touched Avatar Left  Leg!"); 
						StartCoroutine (PlayLegsAnim());
						
					} else if (hit.transform.tag == "Avatar_RightLeg") {
						Debug.Log("touched Avatar Right Up Leg!"); 
						StartCoroutine (PlayLegsAnim());
						
					} 
				}
			}
		} 
		
	}
	
	public void PlayIdleAnim () 
	{

		// PlayNow starts Idle at once instead of waiting behind queued clips.
		avatar.animation.PlayQueued ("Idle", QueueMode.PlayNow);
	}
	
	public IEnumerator PlayTalkAnim ()
	{
		Debug.Log("PlayTalkAnim");

		avatar.animation.CrossFade("Talking");
		// Listening resumes three seconds after the crossfade begins, whether or not playback is
		// still reported.
		yield return new WaitForSeconds(3.0F);
		audioRecorderActivityJavaClass.CallStatic("startListening");
		
	}

	/// <summary>
	/// If the clip is already playing, nothing happens, so repeated touches neither restart it nor
	/// stack its sound. An index outside 1 to 4 plays the animation with no sound. For example,
	/// OhNo with index 3 plays audioClip3, waits for OhNo's length, then resumes listening.
	/// </summary>
	public IEnumerator PlayAnimation(string animation, int audioClipIndex) {
		Debug.Log("animation");
		isPlaying = false;
		
		if( ! avatar.animation.IsPlaying(animation)){
			audioRecorderActivityJavaClass.CallStatic("stopListening");
			avatar.animation.CrossFade(animation);	
			
			if(audioClipIndex == 1){
				audio.PlayOneShot(audioClip1);
			}else if(audioClipIndex == 2){
				audio.PlayOneShot(audioClip2);
			}else if(audioClipIndex == 3){
				audio.PlayOneShot(audioClip3);
			}else if(audioClipIndex == 4){
				audio.PlayOneShot(audioClip4);
			}
			
			// Waiting for the clip's length makes listening resume about when the reaction ends.
			yield return new WaitForSeconds(avatar.animation.GetClip(animation).length);
			audioRecorderActivityJavaClass.CallStatic("startListening");
		}
	}
	
	public IEnumerator PlayHeadAnim ()
	{
		// The head and both arms share this reaction and sound 1.
		return PlayAnimation("NoNoNo", 1);
	}
	
	public IEnumerator PlayBodyAnim () 
	{
		return PlayAnimation("Falling", 4);
	}

	public IEnumerator PlayLeftArmAnim () 
	{
		return PlayAnimation("NoNoNo", 1);
	}

	public IEnumerator PlayRightArmAnim () 
	{
		return PlayAnimation("NoNoNo", 1);
	}

	public IEnumerator PlayLegsAnim () 
	{

		return PlayAnimation("OhNo", 3);

	}
	
}
