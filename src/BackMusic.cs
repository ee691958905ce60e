/*
 * Plays indexed clips from musicClipArr through this object's AudioSource, reached through a
 * static instance set in Awake.
 */
using UnityEngine;

public class BackMusic : MonoBehaviour {
    public static BackMusic backMusicInstance;
    public AudioClip[] musicClipArr;
    private AudioSource gameMusic;

    private void Awake() {
        backMusicInstance = this;
        gameMusic = this.gameObject.GetComponent<AudioSource>();
    }

    public void Music(int musicNumber) {
        gameMusic.PlayOneShot(musicClipArr[musicNumber], 0.5f);

    }
}
