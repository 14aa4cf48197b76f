/*
 * Starts a song once, ten seconds after the component begins updating, and five seconds later
 * replaces the assigned UI text with a fixed message.
 */
using UnityEngine;
using UnityEngine.UI;

public class script_gameBreaker : MonoBehaviour
{
    public AudioSource song;
    public Text text;
    private float timeBefore = 10;
    private float timeBeforeText = 5;
    private bool playing;
    private bool beginWaiting;
    // Update is called once per frame
    void Update()
    {
        timeBefore -= Time.deltaTime;

        if (timeBefore <= 0 && playing == false)
        {
            Debug.Log("Playing Song");
            song.Play();
            // Setting playing stops the song from restarting on later frames.
            playing = true;
            beginWaiting = true;
        }

        if(beginWaiting == true)
        {
            timeBeforeText -= Time.deltaTime;
            if (timeBeforeText <= 0)
            {
                text.text = "GET COPSED";
            }
        }
    }
}
