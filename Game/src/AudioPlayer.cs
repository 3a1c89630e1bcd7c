/*
 * Tags an AudioSource with a lookup ID and an Ambient or SFX type for AudioManager.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {
    public string ID;
    public AudioSource Audio;
    public AudioType Type;

    public enum AudioType {
        Ambient, SFX
    };
}
