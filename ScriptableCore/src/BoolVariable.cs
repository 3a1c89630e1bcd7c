/*
 * Declares a serializable bool reference and a bool variable asset, created from the
 * ScriptableCore/Bool menu.
 */
using System;
using UnityEngine;

namespace ScriptableCore
{
    [Serializable]
    public sealed class BoolReference : VariableReference<bool,BoolVariable>{}

    [CreateAssetMenu(
    fileName = "Bool",
    menuName = "ScriptableCore/Bool",
    order = 0)]
    public sealed class BoolVariable : Variable<bool>{}
}
