using UnityEngine;
using UnityEngine.UI;

public class SpectrumLoop : MonoBehaviour
{
    [SerializeField] private int _speed = default;
    [SerializeField] private Texture[] _images = default;

    private float _clock = 0;

    // Start is called before the first frame update
    void Start()
    {
        _clock = 0;
    }

    // Update is called once per frame
    void Update()
    {
        _clock += Time.deltaTime * _speed;
        // Only the first three textures are cycled; _images needs at least three entries. With
        // _speed 2, one second spans two frames.
        var index = (int) (_clock % 3);

        SetImage(_images[index]);
    }

    void SetImage(Texture texture)
    {
        GetComponent<RawImage>().texture = texture;
    }
}
