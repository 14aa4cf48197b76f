/*
 * Steps the emission texture of each listed material through its frames at a per-material rate.
 * Because the material asset itself changes, every renderer using it glows in step. Each entry
 * keeps its own countdown and frame index.
 */
using UnityEngine;

public class script_globalAnimatedTextures : MonoBehaviour
{
    [System.Serializable]
    private class materialToAnimate
    {
        public Material material;
        public Texture[] emmisionFrames;
        public float animationSpeed;

        [HideInInspector]
        public float animationTime;

        [HideInInspector]
        public float animationTimeMax;

        [HideInInspector]
        public int animationCurrentFrame;
    }

    [SerializeField]
    private materialToAnimate[] materialList;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < materialList.Length; i++)
        {
            // The countdown is fixed at 1, so a frame lasts 1/animationSpeed seconds; a speed of 4
            // changes frames every 0.25 s.
            materialList[i].animationTimeMax = 1;
            materialList[i].animationTime = materialList[i].animationTimeMax;
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < materialList.Length; i++)
        {
            materialList[i].animationTime -= Time.deltaTime * materialList[i].animationSpeed;
            if (materialList[i].animationTime <= 0)
            {
                // At most one frame advances per Update, however long the frame took. The first
                // frame shown after start is index 1, and the index wraps to 0 after the last
                // frame.
                materialList[i].animationCurrentFrame++;
                if (materialList[i].animationCurrentFrame >= materialList[i].emmisionFrames.Length)
                {
                    materialList[i].animationCurrentFrame = 0;
                }
                // Writes the "_EmissionMap" property on the shared material asset.
                materialList[i].material.SetTexture("_EmissionMap", materialList[i].emmisionFrames[materialList[i].animationCurrentFrame]);

                materialList[i].animationTime = materialList[i].animationTimeMax;
            }
        }
    }
}
