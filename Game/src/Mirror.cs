/*
 * A rotatable mirror. It registers itself in allMirrors while enabled. On its first Illuminate
 * call, it joins litMirrors, switches on its _light object and pushes a white _Color property
 * block to renderersToLight. RotateLeft and RotateRight turn rotablePart about its local Z axis at
 * RotationSpeed degrees per second. They stop at LeftLimit and RightLimit, using the angle read
 * back from localEulerAngles and mapped into the range -180 to 180.
 */
using UnityEngine;
using ScriptableCore;

public class Mirror : MonoBehaviour
{
    [SerializeField] private float RotationSpeed; 
    [Range(0,90)]
    public float LeftLimit;
    [Range(-90, 0)]
    public float RightLimit;
    public GameObject rotablePart;
    [SerializeField] private GameObject _light;
    [SerializeField] private bool _lit;
    public MirrorSet allMirrors;
    public MirrorSet litMirrors;
    public Renderer[] renderersToLight;

    private MaterialPropertyBlock mpb;
    /// <summary>
    /// There is no path that clears this, so a mirror stays lit and is added to litMirrors at most
    /// once.
    /// </summary>
    private bool alreadyLit;

    private void Start() {
        _lit = false;
        mpb = new MaterialPropertyBlock();
        mpb.SetColor("_Color", Color.white);
    }

    // We add all mirrors to a set
    private void OnEnable() {
        allMirrors.Add(this);
        // The light object is hidden on every enable, so it starts dark until Illuminate.
        _light.SetActive(false);
    }

    // We unsubscribe our mirrors from our set
    private void OnDisable() {
        allMirrors.Remove(this);
    }

    public void Illuminate() {
        if (alreadyLit) return;
        alreadyLit = true;
        litMirrors.Add(this);
        _lit = true;
        _light.SetActive(true);
        for (int i = 0; i < renderersToLight.Length; i++) renderersToLight[i].SetPropertyBlock(mpb);
    }
    
    public bool IsLit() => _lit;

    public void RotateRight()
    {

        // The limit is checked before the step, so the angle can pass RightLimit by up to one
        // frame's rotation.
        if (GetAngle() <= RightLimit) return;
        Rotate(RotationSpeed * -1);

    }

    public void RotateLeft()
    {
        if (GetAngle() >= LeftLimit) return;
        Rotate(RotationSpeed);
    }

    void Rotate(float speed)
    {
        // Transform.Rotate defaults to local space, so this turns about rotablePart's own Z axis.
        // For example, speed 30 rotates it by about 0.5 degrees in a 60 fps frame.
        rotablePart.transform.Rotate(Vector3.forward * speed * Time.deltaTime);
    }

    float GetAngle()
    {
        // localEulerAngles.z comes back between 0 and 360. For example, 350 maps to -10, so tilts
        // to the right compare against the negative RightLimit.
        return TranslateAngle(rotablePart.transform.localEulerAngles.z);
    }

    static float TranslateAngle(float angle)
    {
        if (angle > 180.0f)
        {
            return angle - 360.0f;
        }
        else if (angle < -180.0f)
        {
            return angle + 360.0f;
        }

        return angle;
    }

}
