/*
 * An asset type for a shared set of Mirror objects, created from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MirrorSet", menuName = "ScriptableCore/MirrorSet", order = 0)]
public class MirrorSet : ScriptableCore.Set<Mirror>
{
}
