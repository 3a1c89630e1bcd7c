/*
 * Moves this object upward each frame until its local y reaches _endPosition.
 */
using UnityEngine;

public class StoryImageSlider : MonoBehaviour
{
    [SerializeField] private int _speed = default;
    [SerializeField] private int _endPosition = default;
    private float _clock = default;

    void Update()
    {
        if (transform.localPosition.y >= _endPosition)
        {
            return;
        }

        var position = transform.position;

        // Scaling by deltaTime makes _speed a rate in units per second.
        position.y += Time.deltaTime * _speed;

        transform.position = position;
    }

}
