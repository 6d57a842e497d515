using System.Collections;
using UnityEngine;

public class TestCutStage : MonoBehaviour
{
	#region Fields

	[SerializeField] private LevelData level;
	[SerializeField] private Roll rollPrefab;
	[SerializeField] private PlayerRoll playerRoll;

	#endregion

	#region MonoBehaviour callbacks

	private void Start()
	{
	}

	#endregion

	#region Flow

	private IEnumerator Go()
	{
		level.Prepare();
		yield return 0;

		while (true)
		{
			// The next roll comes once the one before it is gone.
			Roll roll = Instantiate(rollPrefab);
			yield return new WaitWhile(() => roll != null);
		}
	}

	#endregion
}
