/*
 * Spawns a LightBeam prefab at this position, travelling along this transform's forward. It then
 * ignores further requests for one second, using a ready flag that a coroutine restores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ScriptableCore;

public class LightBeamSource : MonoBehaviour
{
    public LightBeam lightBeamPrefab;

    public Transform sourceTransform { get; private set; }

    private bool ready = true;

    private void Start() {
        sourceTransform = transform;
    }

    public void GenerateBeam() {
        Debug.Log("Request ray");
        if (!ready) return;
        // Instantiate beam
        LightBeam beam = Instantiate(lightBeamPrefab, sourceTransform.position, Quaternion.identity);
        // forward has unit length, so the beam's speed comes from its velocityFactor alone.
        beam.velocity = sourceTransform.forward;

        ready = false;
        // ready is cleared before the wait starts, so every call in the next second returns early.
        StartCoroutine(SetReady());
    }

    private IEnumerator SetReady() {
        yield return new WaitForSeconds(1f);
        ready = true;
    }
}
