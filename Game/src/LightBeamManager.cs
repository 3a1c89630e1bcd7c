/*
 * Clears the shared lit-mirror set on Awake. Each frame, it fires every beam source whose forward
 * lies within 2.5 degrees of the direction from the sun position (with z flattened to 0) to that
 * source, as long as the game has not ended.
 */
using UnityEngine;
using ScriptableCore;

public class LightBeamManager : MonoBehaviour
{
    public Vector3Reference sunPosition;
    [SerializeField] private MirrorSet _litMirrorSet;
    public EndGameManager EndGameManager;

    public LightBeamSource[] beamSources;

    private void Awake()
    {
        // Clear our list of lit mirrors to avoid keeping values from previous lights
        _litMirrorSet.items.Clear();
    }

    private void Update() {
        Vector3 suncameraPos = sunPosition.Value;
        suncameraPos.z = 0;
        for (int i = 0; i < beamSources.Length; i++) {
            float angle = Vector3.Angle(beamSources[i].sourceTransform.forward, (beamSources[i].transform.position - suncameraPos));
            // While a source stays aligned, this runs every frame. GenerateBeam's own one-second
            // cooldown limits how often beams appear.
            if (angle < 2.5f && !EndGameManager.GameEnded) beamSources[i].GenerateBeam();
        }
    }
}
