/*
 * Shows the rotation canvas only while a mirror is selected, checking the shared reference every
 * frame.
 */
using ScriptableCore;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    [SerializeField] private GameObjectReference _mirrorToRotate = default;
    [SerializeField] private GameObject _rotationCanvas = default;

    // Update is called once per frame
    void Update()
    {
        _rotationCanvas.SetActive(_mirrorToRotate.Value != null);
    }
}
