/*
 * Plays one of two explosion sounds on request; Globals holds it as soundController_explosion.
 */
using UnityEngine;

public class script_soundControl_explosion : MonoBehaviour
{
    public AudioSource explosionMid;
    public AudioSource explosionTiny;

    public void playExplosionMid()
    {
        explosionMid.Play();
    }

    public void playExplosionTiny()
    {
        explosionTiny.Play();
    }
}
