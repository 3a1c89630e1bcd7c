/*
 * Animates this object's scale with coroutines. Both outcomes first grow Y from zero to maxHeight
 * at scalePerSecond. Victory then widens X to 500, waits one second, narrows X back to zero, hides
 * the object and activates victoryStuff. Defeat waits one second, slowly thins X and activates
 * defeatStuff. Progress is kept in currentYScale and currentXScale, which the two routines share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ScriptableCore;

public class BeamController : MonoBehaviour
{
    public FloatReference maxHeight;
    public GameObject victoryStuff;
    public GameObject defeatStuff;
    
    /// <summary>
    /// This starts at 0, so the first growth phase always begins from a flat beam.
    /// </summary>
    private float currentYScale;
    private float currentXScale = 1f;
    public float scalePerSecond = 20f;

    public void LaunchForVictory() {
        StartCoroutine(Victory());
    }

    public void LaunchForDefeat() {
        StartCoroutine(Defeat());
    }

    private IEnumerator Victory() {
        while (currentYScale < maxHeight.Value) {
            // With scalePerSecond 20 and maxHeight 100, this takes about 5 seconds. The final step
            // can pass maxHeight, because the value is not clamped.
            currentYScale += scalePerSecond * Time.deltaTime;
            transform.localScale = new Vector3(1f, currentYScale, 1f);
            yield return null;
        }

        // Going from 1 to 500 at 1000 per second takes about half a second.
        while (currentXScale < 500f) {
            currentXScale += 1000f * Time.deltaTime;
            transform.localScale = new Vector3(currentXScale, currentYScale, 1f);
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        while (currentXScale > 0f) {
            currentXScale -= 1000f * Time.deltaTime;
            transform.localScale = new Vector3(currentXScale, currentYScale, 1f);
            yield return null;
        }

        // currentXScale usually ends slightly below zero, so scale is forced to exactly zero
        // before victoryStuff is shown.
        transform.localScale = Vector3.zero;
        victoryStuff.SetActive(true);
    }

    private IEnumerator Defeat() {
        while (currentYScale < maxHeight.Value) {
            currentYScale += scalePerSecond * Time.deltaTime;
            transform.localScale = new Vector3(1f, currentYScale, 1f);
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        while (currentXScale > 0f) {
            // At 10 per second, starting from 1, the beam thins out in about 0.1 seconds.
            currentXScale -= 10f * Time.deltaTime;
            transform.localScale = new Vector3(currentXScale, currentYScale, 1f);
            yield return null;
        }

        defeatStuff.SetActive(true);
    }
}
