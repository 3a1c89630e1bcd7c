/*
 * Declares a serializable string reference and a string variable asset, created from the
 * ScriptableCore/String menu.
 */
using System;

namespace ScriptableCore
{
    [Serializable]
    public sealed class StringReference : VariableReference<string, StringVariable>{}

    [UnityEngine.CreateAssetMenu(
    fileName = "String",
    menuName = "ScriptableCore/String",
    order = 0)]
    public sealed class StringVariable : Variable<string>{}
}
