using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ScriptableCore;

/// <summary>
/// Bonus round. Every planet is set to reach x = 0 at the same random time, and one click decides
/// the result.
/// </summary>
public class GameController : MonoBehaviour
{
    public Planet[] planets;

    public GameEvent winEvent;
    public GameEvent loseEvent;
    public FloatVariable lastAlignedPlanetHeight;

    private bool buttonPressed;

    private void Start() {
        // The same alignment time is shared by all planets, so they cross the centre together.
        // With timeToAlignment = 16, the click must land within roughly 16 seconds.
        float timeToAlignment = Random.Range(15f, 18f);
        for (int i = 0; i < planets.Length; i++) planets[i].Setup(timeToAlignment);
        // If there is no click within 10 seconds after alignment, the round counts as lost.
        StartCoroutine(Stop(timeToAlignment));
    }

    private void Update() {
        // buttonPressed, with the timeout stopped on a click, makes sure only one win or lose event
        // is ever raised, whether it comes from the click or the timeout.
        if (!buttonPressed && Input.GetMouseButtonDown(0)) {
            buttonPressed = true;
            StopAllCoroutines();
            if (CalculateAlignment()) {
                winEvent.Raise();
            } else {
                loseEvent.Raise();
            }
        }

        // Planets freeze once the round is decided.
        if (!buttonPressed) {
            for (int i = 0; i < planets.Length; i++) planets[i].Tick(Time.deltaTime);
        }
    }

    private IEnumerator Stop(float time) {
        yield return new WaitForSeconds(time + 10f);
        buttonPressed = true;
        loseEvent.Raise();
    }

    /// <summary>
    /// The round is aligned only when every planet is within 1 unit of x = 0. On a miss, the height
    /// of the first planet that is out of range is stored. On a win, the stored height is 100.
    /// </summary>
    private bool CalculateAlignment() {
        for (int i = 0; i < planets.Length; i++) {
            if (Mathf.Abs(planets[i].transform.position.x) > 1f) {
                lastAlignedPlanetHeight.SetValue(planets[i].transform.position.y);
                return false;
            }
        }
        lastAlignedPlanetHeight.SetValue(100f);
        return true;
    }
}
