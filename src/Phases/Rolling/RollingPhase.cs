using System.Collections;
using UnityEngine;

namespace Phases.Rolling
{
	/// <summary>
	/// Rolling step; the prefab fields are templates, the matching private fields the live objects.
	/// </summary>
	public class RollingPhase : MonoBehaviour
	{
		[SerializeField]
		private PlayerRoll _playerRollPrefab;

		[SerializeField]
		private XSystem _xSystemPrefab;

		[SerializeField]
		private PhaseProgressBar _phaseProgressBarPrefab;

		private PlayerRoll _playerRoll;

		private XSystem _xSystem;

		private RollOrder _rollOrder;

		private bool _isCompleted;

		private PhaseProgressBar _phaseProgressBar;

		public PlayerRoll PlayerRoll => _playerRoll;

		public XSystem XSystem => _xSystem;

		public RollOrder RollOrder => _rollOrder;

		/// <summary>
		/// Read by other code to tell whether the rolling step has ended.
		/// </summary>
		public bool IsCompleted => _isCompleted;

		public PhaseProgressBar PhaseProgressBar => _phaseProgressBar;

		public void Launch() {
		}
		
		public void LaunchOrder(RollingPhaseData rollingPhaseData) {
		}
		
		/// <summary>
		/// LateUpdate runs after every Update this frame.
		/// </summary>
		private void LateUpdate() {
		}
		
		private IEnumerator ActivateProgressBar() {
			return null;
		}
		
		private void CheckForFinish() {
		}
	}
}
