/*
 * Cycles the renderer's _MainTex through textures, moving one frame every timer seconds. It uses a
 * MaterialPropertyBlock, so the shared material itself is never changed.
 */
using UnityEngine;

public class TextureAnimator : MonoBehaviour
{
    public Texture[] textures;
    public float timer = 0.15f;

    private Renderer targetRenderer;
    private MaterialPropertyBlock mpb;
    private float currentTimer;
    private int index = 0;

    private void Start() {
        targetRenderer = GetComponent<Renderer>();
        mpb = new MaterialPropertyBlock();
        targetRenderer.GetPropertyBlock(mpb);
    }

    private void Update() {
        // currentTimer starts at 0 and this test needs it below zero, so the first texture is
        // applied on the second frame.
        if (currentTimer < 0) {
            mpb.SetTexture("_MainTex", textures[index]);
            targetRenderer.SetPropertyBlock(mpb);
            // The index wraps around. For example, with 4 textures the next index after 3 is 0.
            index = (index + 1) % textures.Length;
            currentTimer = timer;
        }
        currentTimer -= Time.deltaTime;
    }
}
