/*
 * Builds a lookup from ID to AudioSource out of the AudioPlayer components under this object,
 * plays the "intro" entry at Start, and offers play, mute, unmute and stop calls keyed by those
 * IDs. Ambient tracks are started together while muted by StartAmbient, and UpdateAmbient then
 * unmutes them in tiers as the item count of ActiveMirrors grows. Because mute does not pause
 * playback, the tracks stay in step as each one comes in. StopAmbient stops every player that is
 * not typed SFX.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ScriptableCore;

public class AudioManager : MonoBehaviour
{
    public Dictionary<string, AudioSource> AudioSources;
    public MirrorSet ActiveMirrors;

    private AudioPlayer[] AudioPlayers;

    private void Awake()
    {
        // Passing the component keeps its whole GameObject hierarchy alive across scene loads, so
        // the IDs and sources stay valid after LoadScene calls elsewhere.
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        AudioSources = new Dictionary<string, AudioSource>();
        // Without an argument this skips inactive children, and it includes a player on this same
        // GameObject.
        AudioPlayers = GetComponentsInChildren<AudioPlayer>();

        for (int i = 0; i < AudioPlayers.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so every AudioPlayer needs a distinct ID. A
            // duplicate would end Start early, before the intro plays.
            AudioSources.Add(AudioPlayers[i].ID, AudioPlayers[i].Audio);
        }

        PlayAudio("intro");
    }

    public void PlayAudio(string ID)
    {
        // An unknown ID is ignored. Play also clears mute, because StartAmbient may have left the
        // source muted.
        if (AudioSources.TryGetValue(ID, out AudioSource audio))
        {
            Debug.Log("Play: " + ID);
            Debug.Log("Name: " + audio.clip.name);
            audio.mute = false;
            audio.Play();
        }
    }

    public void StopIntroAudio()
    {
        if (AudioSources.TryGetValue("intro", out AudioSource audio))
        {
            audio.Stop();
        }
    }
    
    public void UnMuteAudio(string ID)
    {
        if (AudioSources.TryGetValue(ID, out AudioSource audio))
        {
            audio.mute = false;
        }
    }

    public void MuteAudio(string ID)
    {
        if (AudioSources.TryGetValue(ID, out AudioSource audio))
        {
            audio.mute = true;
        }
    }

    public void UpdateAmbient()
    {

        Debug.Log("Mirror count: " + ActiveMirrors.items.Count);

        // These are separate ifs, not else-if, so each tier also unmutes every lower one. For
        // example, a count of 11 unmutes Amb4, Amb3, Amb2 and Amb1, and a count of 1 unmutes
        // nothing. Nothing here mutes a track again.
        if (ActiveMirrors.items.Count >= 15) 
        {
            UnMuteAmbient("Amb6");
        }

        if (ActiveMirrors.items.Count >= 13) 
        {
            UnMuteAmbient("Amb5");
        }

        if (ActiveMirrors.items.Count >= 11) 
        {
            UnMuteAmbient("Amb4");

        }

        if (ActiveMirrors.items.Count >= 8) 
        {
            UnMuteAmbient("Amb3");
        }

        if (ActiveMirrors.items.Count >= 5)
        {
            UnMuteAmbient("Amb2");
        }

        if (ActiveMirrors.items.Count >= 2)
        {
            UnMuteAmbient("Amb1");
        }
    }

    public void StartAmbient()
    {
        Debug.Log("StartAmbient");
        // Start all sounds muted
        for (int i = 0; i < AudioPlayers.Length; i++)
        {
            if (AudioPlayers[i].Type == AudioPlayer.AudioType.SFX)
            {
                continue;
            }

            // Muting before Play starts every ambient track at once and silently, so a later
            // unmute joins a track already in time with the others.
            AudioPlayers[i].Audio.mute = true;
            AudioPlayers[i].Audio.Play();
            Debug.Log("Play");
        }
    }

    // Unmute Ambient audio track with the code: audioID
    private void UnMuteAmbient(string audioID)
    {
        if (AudioSources.TryGetValue(audioID, out AudioSource audio))
        {
            audio.mute = false;
        }
    }

    public void StopAmbient()
    {
        for (int i = 0; i < AudioPlayers.Length; i++)
        {
            if (AudioPlayers[i].Type == AudioPlayer.AudioType.SFX)
            {
                continue;
            }

            // Stop rewinds the track, so a later StartAmbient plays it from the start.
            AudioPlayers[i].Audio.Stop();
        }
    }
}
