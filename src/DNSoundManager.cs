/*
 * Plays one-shot sounds and one looping music track loaded from Resources/sound. Each PlaySound
 * call makes a child object with its own AudioSource, which CleanSoundObjects destroys once it
 * stops. A name plays at most once until UpdateSoundsData clears the per-frame list, so that must
 * be called every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DNSoundManager : MonoBehaviour
{
    static DNSoundManager instance;

    AudioSource musicSource;
    List<string> soundPlayedThisFrame = new List<string>();

    List<AudioSource> sounds = new List<AudioSource>();

    bool soundEnabled = true;

    public static DNSoundManager GetInstance()
    {
        if (!instance)
        {
            // Binds lazily to the component on the scene object named SoundManager.
            instance = GameObject.Find("SoundManager").GetComponent<DNSoundManager>();
        }
        return instance;
    }

    public AudioClip PlaySound(string sound_name, float volume=1f )
    {
        if (!soundEnabled)
            return null;

        if(sound_name == string.Empty)
            return null;

        if (soundPlayedThisFrame.IndexOf (sound_name) != -1)
            return null;
        
        // The name is recorded before loading, so a missing clip also blocks retries until the
        // list is cleared.
        soundPlayedThisFrame.Add (sound_name);

        GameObject obj = DNUtils.CreateResource (AssetNames.EMPTY_OBJECT);
        obj.transform.SetParent( transform );

		AudioSource audio = obj.AddComponent<AudioSource>();

        // A name such as ui/tap loads the clip at sound/ui/tap inside a Resources folder.
        audio.clip = (AudioClip)Resources.Load("sound/" + sound_name, typeof(AudioClip));

        if (audio.clip == null)
        {
            Destroy(obj);
            Debug.LogWarning("Couldn't find AudioClip with name '"+sound_name+"'. Are you sure the file is in a folder named 'Resources'?");
            return null;
        }

        audio.volume = volume;
        audio.loop = false;

        audio.Play ();

        sounds.Add(audio);

        return audio.clip;
    }

    public void CleanSoundObjects()
    {
        for(int i = 0; i < sounds.Count; ++i)
        {
            // Entries already destroyed fail this test and stay in the list.
            if (sounds[i])
            {
                if (!sounds[i].isPlaying)
                {
                    Destroy(sounds[i].gameObject);
                    sounds.RemoveAt(i);
                    // Stepping back keeps the element that moved into slot i from being skipped.
                    --i;
                }
            }
        }
    }

    public AudioClip PlayMusic(string sound_name, float volume = 1f)
    {
        if(sound_name == string.Empty)
            return null;
        
        if (!soundEnabled)
            return null;
        
        AudioClip impact1 = (AudioClip)Resources.Load("sound/" + sound_name, typeof(AudioClip));

        if (impact1 == null)
        {
            Debug.LogWarning("Couldn't find AudioClip with name '"+sound_name+"'. Are you sure the file is in a folder named 'Resources'?");
            return null;
        }
			
        // Music reuses one AudioSource on the manager itself, so a new track replaces the current
        // one.
        if (musicSource == null)
        {
			musicSource = gameObject.AddComponent<AudioSource>();
        }    
			
        musicSource.clip = impact1;
        musicSource.loop = true;
        musicSource.Play ();

        return impact1;
    }
    public void ToggleSound()
    {
        // Only flips the flag: nothing is saved, and the music source keeps playing.
        soundEnabled = !soundEnabled;
    }

    public bool IsSoundEnabled()
    {
        return soundEnabled;
    }

    public void SetSoundEnabled(bool enabled)
    {
        // Unlike ToggleSound, this saves the choice through GameData before changing the flag.
        GameData.GetInstance().SetSound(enabled);
        soundEnabled = enabled;
    }

    public void UpdateSoundsData()
    {
        soundPlayedThisFrame.Clear();
    }

}
