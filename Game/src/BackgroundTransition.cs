/*
 * Each frame, sets the alpha of every material in DayMaterials to TransitionCurve evaluated at
 * SunAngle, with RGB kept white, and restores plain white on destroy.
 */
using UnityEngine;
using ScriptableCore;

public class BackgroundTransition : MonoBehaviour
{
    Color ColorAfterTransition = Color.white;
    public FloatReference SunAngle;
    public Material[] DayMaterials;

    public AnimationCurve TransitionCurve;

    private void Start()
    {
        ColorAfterTransition.a = CalculateAlphaCurve();
    }

    void Update()
    {
        ColorAfterTransition.a = CalculateAlphaCurve();
        for (int i = 0; i < DayMaterials.Length; i++)
        {
            DayMaterials[i].color = ColorAfterTransition;
        }
    }

    private void OnDestroy()
    {
        for (int i = 0; i < DayMaterials.Length; i++)
        {
            // The materials are assigned directly, so color changes outlive this object unless
            // they are reset here.
            DayMaterials[i].color = Color.white;
        }
    }

    float CalculateAlphaCurve()
    {
        return TransitionCurve.Evaluate(SunAngle.Value);
    }
}
