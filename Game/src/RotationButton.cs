/*
 * Keeps a mirror turning while this UI element is held down. The pointer handlers set _clicked and
 * raise the turn and stop-audio events. Update then calls RotateLeft or RotateRight each frame
 * while _clicked stays true.
 */
using ScriptableCore;
using UnityEngine;
using UnityEngine.EventSystems;

public class RotationButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private GameObjectReference MirrorToRotate = default;
    [SerializeField] private Direction DirectionToRotate = Direction.Left;

    public GameEvent MirrorTurn = default;
    public GameEvent StopAudio = default;

    private enum Direction
    {
        Left,
        Right
    }

    private bool _clicked = false;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // With no mirror selected, holding the button rotates nothing.
        if (MirrorToRotate.Value == null)
        {
            return;
        }

        var mirror = MirrorToRotate.Value.GetComponent<Mirror>();

        if (!_clicked)
        {
            return;
        }

        // This runs once per frame for as long as the press lasts.
        if (DirectionToRotate == Direction.Left)
        {
            mirror.RotateLeft();
        }
        else
        {
            mirror.RotateRight();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _clicked = true;
        MirrorTurn.Raise();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _clicked = false;
        StopAudio.Raise();
    }
}
