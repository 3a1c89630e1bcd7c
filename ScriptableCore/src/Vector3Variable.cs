/*
 * Holds a Vector3 either inline or in a shared Vector3Variable asset; Vector3Reference chooses by
 * UseConstant and converts implicitly to Vector3.
 */
using System;
using UnityEngine;

namespace ScriptableCore
{
	[System.Serializable]
	public sealed class Vector3Reference
	{
		public bool UseConstant;
		public Vector3 ConstantValue;
		public Vector3Variable Variable;

		public Vector3Reference()
		{}
		public Vector3Reference(Vector3 value)
		{
			UseConstant = true;
			ConstantValue = value;
		}

		/// <summary>
		/// Variable must be assigned when UseConstant is false.
		/// </summary>
		public Vector3 Value => UseConstant ? ConstantValue : Variable.Value;

		public static implicit operator Vector3(Vector3Reference reference)
		{
			return reference.Value;
		}
	}
	
	[CreateAssetMenu(
		fileName = "Vector3",
		menuName = "ScriptableCore/Vector3",
		order = 0)]
	public sealed class Vector3Variable : ScriptableObject
	{
		public Vector3 Value;
		
		public void SetValue(Vector3 value)
		{
			Value = value;
		}
		
		/// <summary>
		/// Copies the other asset's current vector; later changes there don't carry over.
		/// </summary>
		public void SetValue(Vector3Variable value)
		{
			Value = value.Value;
		}
	}
}
