/*
 * Declares a serializable Vector2 reference and a Vector2 variable asset, created from the
 * ScriptableCore/Vector2 menu.
 */
using System;
using UnityEngine;

namespace ScriptableCore
{
    [Serializable]
    public sealed class Vector2Reference : VariableReference<Vector2,Vector2Variable>{}

    [CreateAssetMenu(
    fileName = "Vector2",
    menuName = "ScriptableCore/Vector2",
    order = 0)]
    public sealed class Vector2Variable : Variable<Vector2>{}
}
