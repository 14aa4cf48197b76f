/*
 * An empty MonoBehaviour with no members.
 */
using UnityEngine;

public class script_emailRoundInfo : MonoBehaviour
{
}
