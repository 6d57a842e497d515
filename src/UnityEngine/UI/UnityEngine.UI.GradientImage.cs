/*
 * A UI Graphic that holds two serialized colours, both white by default, and overrides
 * OnPopulateMesh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class GradientImage : Graphic
	{
		[SerializeField]
		private Color colorA = Color.white;

		[SerializeField]
		private Color colorB = Color.white;

		protected override void OnPopulateMesh(VertexHelper vh) {
		}
	}
}
