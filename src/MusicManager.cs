/*
 * Plays background music by name, looking the name up in clip_names and playing the clip at the
 * same index in clips, through a static instance that the most recently awakened copy replaces.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
    private AudioSource _audio;
    public string[] clip_names;
    public AudioClip[] clips;

    private static MusicManager Singleton = null;
    public static MusicManager Instance {
        get { return Singleton; }
    }

    void Awake() {
        Singleton = this;
    }

    void Start() {
        if(clip_names.Length != clips.Length) {
            Debug.Log("Validate the data in MusicManager");
        }

        _audio = GetComponent<AudioSource>();
    }

    void Update() {

    }

    public void PlayTrack(string track) {
        if (GameManager.Instance.snd) {
            int indx = System.Array.IndexOf(clip_names, track);
            // The AudioSource is fetched here as well because another object's Start may request a
            // track before this Start runs.
            if (_audio == null) {
                _audio = GetComponent<AudioSource>();
            }
            // A request for the clip that is already assigned does nothing, so scenes that ask for
            // the same track keep it playing without restarting it.
            if (_audio.clip == clips[indx]) {
                return;
            }
            _audio.clip = clips[indx];
            _audio.Play();
        }
    }

    public void MusicSwitch(bool b) {
        if (b) {
            _audio.volume = 0.4f;
        } else {
            _audio.volume = 0f;
        }
    }
}
