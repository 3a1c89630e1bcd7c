/*
 * On each left click that is not over UI, raycasts from the main camera. It stores the clicked
 * object in _mirrorToRotate only when the object is tagged ClickableMirror, its Mirror is lit, and
 * the game has not ended. Any other click, including a miss, clears the selection. A click on the
 * gem after the game ends starts the easter egg.
 */
using UnityEngine;
using ScriptableCore;
using UnityEngine.EventSystems;

public class PointerController : MonoBehaviour
{

    [SerializeField] GameObjectVariable _mirrorToRotate;
    public EndGameManager EndGameManager;

    void Start()
    {
        _mirrorToRotate.SetValue((GameObject)null);
    }
    void Update()
    {
        if (!Input.GetMouseButtonDown(0)) return;

        // Clicks on UI return before the selection is touched, so the current mirror stays
        // selected.
        if (EventSystem.current.IsPointerOverGameObject()) return;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (!Physics.Raycast(ray, out hit))
        {
            _mirrorToRotate.SetValue((GameObject)null);
            return;
        }

        if (hit.transform.CompareTag("Gem") && EndGameManager.GameEnded)
        {
            EndGameManager.LoadEasterEgg();
        }

        // The Mirror is fetched from the hit transform itself, so a ClickableMirror object must
        // carry the Mirror component on that object.
        if (hit.transform.CompareTag("ClickableMirror") && hit.transform.GetComponent<Mirror>().IsLit() && EndGameManager.GameEnded == false)
        {
            _mirrorToRotate.SetValue(hit.transform.gameObject);
        }
        else
        {
            _mirrorToRotate.SetValue((GameObject)null);
        }
    }
}
