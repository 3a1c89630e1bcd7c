/*
 * Moves a beam head along velocity. Each frame it first raycasts ahead for the distance it is
 * about to travel, then moves. Walls and borders stop the beam and start a five-second light fade
 * before destruction. Mirrors reflect it within the XY plane, light that mirror and raise
 * mirrorHit. Gems raise gemHit. Once fading starts, the destroying flag stops all further casting
 * and movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ScriptableCore;

public class LightBeam : MonoBehaviour
{
    public Vector3 velocity;
    public float velocityFactor;
    public LayerMask raycastMask;
    public Light lightSource;

    public GameEvent wallHit;
    public GameEvent mirrorHit;
    public GameEvent gemHit;
    
    private bool destroying;
    private Vector3 reflectionPoint;
    private Transform beamTransform;

    private void Start() {
        beamTransform = transform;
    }

    private void Update() {
        if (destroying) return;
        CheckReflection();
        beamTransform.position += velocity * Time.deltaTime * velocityFactor;
    }

    // Cast ray in front, if it hits something, handle it ...
    private void CheckReflection() {
        // The ray length is this frame's step only while velocity has unit length, as it does when
        // taken from a transform's forward. Only layers in raycastMask are tested.
        if (Physics.Raycast(beamTransform.position, velocity, out var hit, Time.deltaTime * velocityFactor, raycastMask.value)) {
            GameObject hitGO = hit.collider.gameObject;
            if (hitGO.CompareTag("Wall")) {
                // Zeroing velocity and snapping to the hit point keeps the light resting on the
                // wall while it fades. Only walls raise wallHit; borders do not.
                velocity = Vector3.zero;
                beamTransform.position = hit.point;

                wallHit.Raise();

                // Destroy beam after some time
                StartCoroutine(DestroyBeam());
            }
            else if (hitGO.CompareTag("Border")) {
                // Destroy beam
                velocity = Vector3.zero;
                beamTransform.position = hit.point;
                StartCoroutine(DestroyBeam());
            }
            else if (hitGO.CompareTag("Mirror")) {
                beamTransform.position = hit.point;
                // The beam is placed at the hit point before reflecting, so the next frame's cast
                // starts from the mirror surface.
                velocity = Vector3.Reflect(velocity, hit.normal);

                // Limit to XY axis
                velocity.z = 0;
                // The collider may sit on a child, so the Mirror is found up the hierarchy.
                // Illuminate ignores repeat calls.
                hitGO.GetComponentInParent<Mirror>().Illuminate();
                mirrorHit.Raise();
            }
            else if (hitGO.CompareTag("Gem")) {
                // The beam is not stopped here and keeps moving.
                gemHit.Raise();
            }
        }
    }

    private IEnumerator DestroyBeam() {
        destroying = true;
        float startIntensity = lightSource.intensity;
        // The fade is linear. With 2.5 of the 5 seconds left, intensity is half its starting
        // value.
        float timer = 5f;
        float inverseTimer = 1f / timer;
        while (timer > 0) {
            timer -= Time.deltaTime;
            float interpolator = timer * inverseTimer;
            lightSource.intensity = startIntensity * interpolator;
            yield return null;
        }
        Destroy(gameObject);
    }
}
