/*
 * Setup places the planet at a random x between 25 and 80 units, on a random side. It sets a speed
 * that brings x to 0 after timeToAlignment seconds, and each Tick moves it by that speed times the
 * time step.
 */
using UnityEngine;

public class Planet : MonoBehaviour
{
    public float horizontalVelocity;
    public float radius;

    private Transform planetTransform;

    private void Awake() {
        planetTransform = transform;
    }

    public void Setup(float timeToAlignment) {
        Vector3 pos = planetTransform.position;
        pos.x = Random.Range(25f, 80f) * ((Random.value < 0.5f) ? 1 : -1);
        planetTransform.position = pos;
        // For example, x = -40 with time 16 gives a velocity of 2.5, so x reaches 0 after 16
        // seconds of Tick calls.
        horizontalVelocity = -pos.x / timeToAlignment;
    }

    public void Tick(float delta) {
        planetTransform.position += horizontalVelocity * delta * Vector3.right;
    }
}
