/*
 * Switches among three assigned tracks for the round, the store and the end of a round, and fades
 * the store track out instead of cutting it. StopStoreMusic only arms the fade; Update then lowers
 * the volume each frame and stops the track when the fade time runs out. PlayStoreMusic cancels
 * any pending fade and restarts at full volume.
 */
using UnityEngine;

public class script_musicControl : MonoBehaviour
{
    [SerializeField]
    private AudioSource roundMusic;

    [SerializeField]
    private AudioSource storeMusic;

    [SerializeField]
    private AudioSource roundEndMusic;

    /// <summary>
    /// Fade length in seconds; the volume falls linearly from 1 to 0 across it.
    /// </summary>
    private float storeMusic_fadeTimeMax = 2;
    private float storeMusic_volume;
    private float storeMusic_fadeTime;
    private bool storeMusic_beginFade;
    [HideInInspector]
    public bool storeMusic_stopTrigger;
    public bool storeMusicPlaying;

    void Awake()
    {
        storeMusic_fadeTime = storeMusic_fadeTimeMax;
        storeMusic_beginFade = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The fade runs only while the store track is flagged as playing, so arming it when
        // nothing plays does nothing until PlayStoreMusic clears it.
        if (storeMusicPlaying == true && storeMusic_beginFade == true)
        {
            if (storeMusic_fadeTime > 0)
            {
                storeMusic_fadeTime -= Time.deltaTime;
                // With the 2-second fade, after 0.5 s the time left is 1.5 and the volume 0.75.
                storeMusic.volume = storeMusic_fadeTime / storeMusic_fadeTimeMax;
            }
            else
            {
                storeMusic_beginFade = false;
                storeMusicPlaying = false;
                storeMusic.Stop();
            }
        }
    }

    public void PlayRoundMusic()
    {
        // Store music is cut at once here, with no fade.
        storeMusic.Stop();
        roundMusic.Play();
    }

    public void PlayRoundEndMusic()
    {
        roundMusic.Stop();
        roundEndMusic.Play();
    }

    public void PlayStoreMusic()
    {
        storeMusic.Stop();
        storeMusicPlaying = true;
        storeMusic_beginFade = false;
        storeMusic_stopTrigger = false;
        storeMusic.volume = 1;
        storeMusic.Play();
    }

    public void StopStoreMusic()
    {
        storeMusic_beginFade = true;
        storeMusic_stopTrigger = true;
        storeMusic_fadeTime = storeMusic_fadeTimeMax;
        storeMusic_volume = 1;
    }
}
