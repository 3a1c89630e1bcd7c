/*
 * At Start, deactivates every confetti object and then reactivates those flagged in
 * shouldStartActive. EnableConfetti switches all of them on.
 */
using UnityEngine;

public class Confettizer : MonoBehaviour
{
    public GameObject[] confettiObjects;
    public bool[] shouldStartActive;

    private void Start() {
        SetConfettiState(false);
        ActivateStarters();
    }

    public void ActivateStarters() {
        for (int i = 0; i < confettiObjects.Length; i++) {
            // shouldStartActive is indexed in parallel with confettiObjects, so it must be at
            // least as long.
            if (shouldStartActive[i]) confettiObjects[i].SetActive(true);
        }
    }

    public void EnableConfetti() {
        SetConfettiState(true);
    }

    private void SetConfettiState(bool active) {
        for (int i = 0; i < confettiObjects.Length; i++) confettiObjects[i].SetActive(active);
    }
}
