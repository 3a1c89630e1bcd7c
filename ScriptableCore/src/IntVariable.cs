/*
 * Declares a serializable int reference and an int variable asset, created from the
 * ScriptableCore/Int menu.
 */
using UnityEngine;

namespace ScriptableCore
{
	[System.Serializable]
	public sealed class IntReference : VariableReference<int, IntVariable>{}
	
	[CreateAssetMenu(
		fileName = "Int",
		menuName = "ScriptableCore/Int",
		order = 0)]
	public sealed class IntVariable : Variable<int>{}
}
