/*
 * Drives the depth-of-field focus distance of an assigned volume profile from the game's time
 * scale, so focus changes as time slows or stops. Start enables the effect and its overrides once.
 * Update then rewrites the distance every frame unless the shared Globals object reports manual
 * slow motion.
 */
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine;

public class script_pauseBlur : MonoBehaviour
{
    private Globals global;
    [SerializeField]
    private VolumeProfile volumeProfile;
    private DepthOfField depthOfFieldValue;
    private float focalLengthNormal = 5;
    public float focalLengthChangeSpeed = 1;
    public float focalLengthWhenOnStore;

    void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
    }

    // Start is called before the first frame update
    void Start()
    {
        DepthOfField tmp;
        if (volumeProfile.TryGet<DepthOfField>(out tmp))
        {
            depthOfFieldValue = tmp;
        }

        depthOfFieldValue.active = true;
        // Without overrideState set, the profile would ignore values written to these parameters.
        depthOfFieldValue.mode.overrideState = true;
        depthOfFieldValue.focusDistance.overrideState = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (global.manualSlowMotion == false)
        {
            // At time scale 1 the distance is 5; at time scale 0 it is 0.
            depthOfFieldValue.focusDistance.value = Time.timeScale * focalLengthNormal;
        }
    }
}
