/*
 * The Adjust SDK's two environments, with fixed integer values.
 */
using UnityEngine;

namespace com.adjust.sdk {
	public enum AdjustEnvironment {
		Sandbox    = 0,
		Production = 1
	}
}
