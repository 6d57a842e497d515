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
		int i = 0;

		level.Prepare();
		yield return i;

		while (true)
		{
			// Nothing in this loop yields, so once started the coroutine would freeze the frame.
			Roll roll = Instantiate(rollPrefab);
		}
	}

	#endregion
}
