/*
 * Odin-serialized asset made from the editor menu that holds a knife prefab and its display name.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(menuName = "WokSimConfig/PresentKnife")]
public class PresentKnife : SerializedScriptableObject
{
	[SerializeField] public GameObject knifePrefab;
	[SerializeField] public string knifeName;
}
