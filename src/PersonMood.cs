/*
 * Asset made from the editor menu that pairs an animation clip name with a list of face objects.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "WokSimConfig/PersonMood")]
public class PersonMood : ScriptableObject
{
	[SerializeField] public string animationClipName;
	[SerializeField] public List<GameObject> faces;
}
