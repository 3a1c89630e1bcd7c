/*
 * Holds a GameObject either inline or in a shared GameObjectVariable asset; GameObjectReference
 * chooses between them by UseConstant and converts implicitly to GameObject.
 */
using UnityEngine;

namespace ScriptableCore
{
    [System.Serializable]
    public sealed class GameObjectReference
    {
        public bool UseConstant;
        public GameObject ConstantValue;
        public GameObjectVariable Variable;

		public GameObjectReference()
		{}
		/// <summary>
		/// Marks the reference as constant so Value returns the given object without needing a
		/// Variable asset.
		/// </summary>
		public GameObjectReference(GameObject value)
		{
			UseConstant = true;
			ConstantValue = value;
		}

        /// <summary>
        /// When UseConstant is false, Variable must be assigned or this read throws.
        /// </summary>
        public GameObject Value => UseConstant ? ConstantValue : Variable.Value;

        public static implicit operator GameObject(GameObjectReference reference)
        {
            return reference.Value;
        }
    }

    [CreateAssetMenu(
        fileName = "GameObject",
        menuName = "ScriptableCore/GameObject",
        order = 0)]
    public sealed class GameObjectVariable : ScriptableObject
    {
        public GameObject Value;

        public void SetValue(GameObject value)
        {
            Value = value;
        }

        public void SetValue(Variable<GameObject> value)
        {
            Value = value.Value;
        }
    }
}
