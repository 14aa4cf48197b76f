/*
 * Data asset pairing a minigame's scene name with its picture.
 */
using UnityEngine;

public class MinigameType : ScriptableObject
{
    public string sceneName;
    public Sprite picture;
}
