/*
 * Gives float concrete types for the shared value asset and its reference, with an asset menu
 * entry.
 */
using System;
using UnityEngine;

namespace ScriptableCore
{
    [Serializable]
    public sealed class FloatReference : VariableReference<float,FloatVariable>{}

    [CreateAssetMenu(
    fileName = "Float",
    menuName = "ScriptableCore/Float",
    order = 0)]
    public sealed class FloatVariable : Variable<float>{}
}
