/*
 * Look of one playable hero: color, headshot, and facing, hit and dance materials.
 */
using UnityEngine;

public class HeroType : ScriptableObject
{
    public Color color;
    public Sprite headshot;
    public Material facingFront;
    public Material facingBack;
    public Material hit;
    public Material[] danceFrames;
}
