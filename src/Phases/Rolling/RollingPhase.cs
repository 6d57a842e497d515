using System;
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

		/// <summary>
		/// Raised once, when the roll reaches the level's end.
		/// </summary>
		public event Action OnComplete;

		/// <summary>
		/// Makes the roll and its multiplier from their prefabs.
		/// </summary>
		public void Launch() {
			_isCompleted = false;
			_playerRoll = Instantiate(_playerRollPrefab, transform);
			_xSystem = Instantiate(_xSystemPrefab, transform);
			_xSystem.InitializeWithRoll(_playerRoll);
			StartCoroutine(ActivateProgressBar());
		}
		
		/// <summary>
		/// Takes the level's order for this phase and puts the roll at the level's start.
		/// </summary>
		public void LaunchOrder(RollingPhaseData rollingPhaseData) {
			_rollOrder = rollingPhaseData.RollOrder;
			_rollOrder.RegisterOrder(rollingPhaseData);
			_playerRoll.Launch(rollingPhaseData);
		}
		
		/// <summary>
		/// LateUpdate runs after every Update this frame.
		/// </summary>
		private void LateUpdate() {
			if (!_isCompleted)
				CheckForFinish();
		}
		
		/// <summary>
		/// The bar comes one frame after the launch, once the HUD is up.
		/// </summary>
		private IEnumerator ActivateProgressBar() {
			yield return null;
			_phaseProgressBar = Instantiate(_phaseProgressBarPrefab, transform);
		}
		
		/// <summary>
		/// The rolling ends when the last good ingredient is rolled into the roll; the customer
		/// gets the roll's good and bad lengths as the morsels it eats.
		/// </summary>
		private void CheckForFinish() {
			if (GetComponentInParent<LevelObject>().Surfaces.Exists(x => x.IsOpen && !x.IsBad))
				return;
			_isCompleted = true;
			_playerRoll.Stop();
			_xSystem.Stop();
			CustomerController.Instance.goodMorsWeight = _playerRoll.TotalLenghtGoodSurfaces;
			CustomerController.Instance.badMorsWeight = _playerRoll.TotalLenghtBadSurfaces;
			OnComplete?.Invoke();
		}
	}
}
