/*
 * Plays the clips in bgMusic in order, with a two-second gap after each, then starts the list
 * over, and stores the music volume slider in PlayerPrefs. Awake starts playback after
 * startSongAfter seconds. Start loads the saved volume and preloads every clip's audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayer : MonoBehaviour
{
    [SerializeField] private AudioClip[] bgMusic;
    [SerializeField] private float startSongAfter = 2f;
    [SerializeField] private Slider volumeSlider;

    private AudioSource audioSource;
    private int currentSong;

    private void Start()
    {
        // A missing key is seeded with 1 so that Load always reads a stored value.
        if (!PlayerPrefs.HasKey("musicVolume"))
        {
            PlayerPrefs.SetFloat("musicVolume", 1);
            Load();
        }
        else
        {
            Load();
        }

        for (; currentSong < bgMusic.Length; currentSong++)
        {
            bgMusic[currentSong].LoadAudioData();
        }
        // The preload loop used currentSong as its index, so it is set back to 0 before the
        // delayed PlaySongs coroutine reads it.
        currentSong = 0;
    }
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(PlaySongs(startSongAfter));
    }

    private IEnumerator PlaySongs(float timeBeforeStart)
    {
        yield return new WaitForSeconds(timeBeforeStart);
        while (currentSong < bgMusic.Length)
        {
            audioSource.clip = bgMusic[currentSong];
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length + 2f);
            currentSong++;
        }
        // After the last clip, restartSongs waits two seconds and then plays from index 0 again
        // after a five-second delay.
        StartCoroutine(restartSongs());

    }

    private IEnumerator restartSongs()
    {
        yield return new WaitForSeconds(2f);
        currentSong = 0;
        StartCoroutine(PlaySongs(5f));
    }

    public void ChangeVolume()
    {
        // AudioListener.volume scales all audio, not only this source.
        AudioListener.volume = volumeSlider.value;
        Save();
    }

    private void Load()
    {
        volumeSlider.value = PlayerPrefs.GetFloat("musicVolume");
    }

    private void Save()
    {
        PlayerPrefs.SetFloat("musicVolume", volumeSlider.value);
    }
}
