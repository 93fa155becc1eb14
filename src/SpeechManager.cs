/*
 * At startup, requests two spoken MPEG clips from a text-to-speech web endpoint, built from the
 * text in dynamicTextMesh. A welcome phrase plays at once, and the name alone is stored in src.
 * PlayAmazingMusic plays musicSrc and then, after 3.8 seconds, the stored clip.
 */
using System.Collections;
using UnityEngine;

public class SpeechManager : MonoBehaviour
{
	public AudioSource src;
	public AudioSource srcIntro;
	
	public AudioSource musicSrc;
	
	public TextMesh dynamicTextMesh;
	
	public static SpeechManager singleton;
	
	void Awake()
	{
		if(singleton == null)
			singleton = this;
	}
	
	private IEnumerator Start()
	{
		string dynamicName = dynamicTextMesh.text;
		
		// Encodes spaces for the query string and drops a ".xml" ending from the name.
		dynamicName = dynamicName.Replace(" ", "%20");
		dynamicName = dynamicName.Replace(".xml", string.Empty);
		
		Debug.Log("DYNAMIC NAME: " + dynamicName);
		
		WWW www = new WWW("http://translate.google.com/translate_tts?tl=en&q=" + "Welcome%20To%20" + dynamicName + "%20slots");
		yield return www;

		srcIntro.clip = www.GetAudioClip(false, false, AudioType.MPEG);
		Debug.Log("Voice length is: " + srcIntro.clip.length);
		srcIntro.Play();
		
		WWW www2 = new WWW("http://translate.google.com/translate_tts?tl=en&q=" + dynamicName + "!");
		yield return www2;

		src.clip = www2.GetAudioClip(false, false, AudioType.MPEG);
	}
	
	public void PlayAmazingMusic()
	{
		// Stopped by name first, so repeated wins restart the 3.8-second timer instead of stacking
		// extra playbacks.
		StopCoroutine("PlayMusic");
		StartCoroutine("PlayMusic");
	}
	
	private IEnumerator PlayMusic()
	{
		musicSrc.Play();
		yield return new WaitForSeconds(3.8f);
		src.Play();
	}
}
