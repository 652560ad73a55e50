/*
 * Plays named one-shot sound effects through a single static instance set in Awake. Names and
 * clips are parallel arrays matched by index, and Start only logs a message when their lengths
 * differ.
 */
using UnityEngine;

public class FXManager : MonoBehaviour {

    private AudioSource _audio;
    public string[] clip_names;
    public AudioClip[] clips;

    #region Singleton

    private static FXManager Singleton = null;

    public static FXManager Instance
    {
        get
        {
            return Singleton;
        }
    }

    void Awake()
    {
        Singleton = this;
    }

    #endregion

    // Use this for initialization
    void Start () {
        if (clip_names.Length != clips.Length)
        {
            Debug.Log("Validate the data in FXManager");
        }

        _audio = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Plays nothing while sound is off in GameManager.
    /// </summary>
    public void PlaySound(string clip)
    {
        if (!GameManager.Instance.snd)
        {
            return;
        }

        int index = System.Array.IndexOf(clip_names, clip);
        _audio.PlayOneShot(clips[index]);
    }
}
