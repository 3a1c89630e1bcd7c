/*
 * Holds a shared value in an asset, settable directly or copied from another such asset; a
 * serializable reference reads either its own constant or an asset's value and converts implicitly
 * to that value.
 */
using System;
using UnityEngine;

namespace ScriptableCore
{
    /// <summary>
    /// A shared value asset; every reference that points at it reads the same value.
    /// </summary>
    public abstract class Variable<T> : ScriptableObject
    {
        public T Value;

        public void SetValue(T value)
        {
            Value = value;
        }

        public void SetValue(Variable<T> value)
        {
            Value = value.Value;
        }
    }

    [Serializable]
    public abstract class VariableReference<T, TVariable> where TVariable : Variable<T>
    {
        public bool UseConstant;
        public T ConstantValue;
        public TVariable Variable;

        /// <summary>
        /// Unless UseConstant is true, Variable must be set before Value is read.
        /// </summary>
        public T Value => UseConstant ? ConstantValue : Variable.Value;

        public static implicit operator T(VariableReference<T, TVariable> reference)
        {
            return reference.Value;
        }
    }
}
