/*
 * Loads clips from Resources under Audio and starts the background track in Start. Each play
 * request starts CreateSound, which makes a temporary GameObject with an AudioSource. That object
 * is destroyed once the clip stops playing. The background source is renamed so Remove_BgSound can
 * find it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Sound : MonoBehaviour
{
    AudioClip Rifle; 
    AudioClip Rifle2;
    AudioClip Reload;
    AudioClip Blood;
    AudioClip Bg;
    AudioClip Headshot;

	void Start ()
    {
        Rifle = Resources.Load("Audio/Rifle") as AudioClip;
        Rifle2 = Resources.Load("Audio/Rifle2") as AudioClip;
        Reload = Resources.Load("Audio/Reload") as AudioClip;
        Blood = Resources.Load("Audio/Blood") as AudioClip;
        Bg = Resources.Load("Audio/BgSound") as AudioClip;
        Headshot  = Resources.Load("Audio/Headshot") as AudioClip;
        BgSound();
        
    }

    void Update ()
    {
	
	}

    public void RifleSound()
    {
        StartCoroutine(CreateSound(Rifle));
    }

    public void Rifle2Sound()
    {
        StartCoroutine (CreateSound(Rifle2));
    }

    public void ReloadSound()
    {
        StartCoroutine(CreateSound(Reload));
    }

    public void BloodSound()
    {
        StartCoroutine(CreateSound(Blood));
    }

    public void BgSound()
    {        
        StartCoroutine(CreateSound(Bg));
    }

    public void HeadshotSound()
    {
        StartCoroutine(CreateSound(Headshot));
    }

    public void Remove_BgSound()
    {
        // Mutes the first object found with that name before it is destroyed.
        GameObject.Find("BgSound_OnPlay").GetComponent<AudioSource>().volume = 0;
        Destroy(GameObject.Find("BgSound_OnPlay"));
    }

    /// <summary>
    /// The loop at the end waits while the clip plays. The null check covers a source destroyed
    /// elsewhere, such as by Remove_BgSound.
    /// </summary>
    IEnumerator CreateSound(AudioClip Sound)
    {
        GameObject SoundObject = new GameObject();
        SoundObject.name = "Sound_OnPlay";
        SoundObject.AddComponent<AudioSource>().clip = Sound;
        SoundObject.GetComponent<AudioSource>().Play();
        float Volume = 1f;
        if (Sound.name == "Rifle2")
        {
            // Rifle2 plays at a random volume from 0.3 to 0.92.
            Volume = Random.Range(0.3f, 0.92f);
        }        
        SoundObject.GetComponent<AudioSource>().volume = Volume;
        SoundObject.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Custom;
        if (Sound.name == Bg.name)
        {
            // panLevel 0 makes the background track two-dimensional. Because it loops, its object
            // stays alive until Remove_BgSound destroys it.
            SoundObject.GetComponent<AudioSource>().panLevel = 0f;            
            SoundObject.GetComponent<AudioSource>().loop = true;
            SoundObject.name = "BgSound_OnPlay";
        }
        if (Sound.name == Rifle.name)
        {
            // A rifle shot is followed by the reload sound after 0.8 s, as a separate sound
            // object.
            yield return new WaitForSeconds (0.8f);
            ReloadSound();
        }
        while (SoundObject != null && SoundObject.GetComponent<AudioSource>().isPlaying)
        {
            yield return null;
        }
        Destroy (SoundObject);
        
    }

}
