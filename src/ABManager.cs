/*
 * Singleton that keeps a serialized ABVersion and exposes a Version property, a static
 * DebugVersion, and an empty Setup override.
 */
using UnityEngine;

public class ABManager : Singleton<ABManager>
{
	[SerializeField]
	private ABVersion version;

	public ABVersion Version
	{
		get
		{
			return default(ABVersion);
		}
	}

	public static int DebugVersion
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	protected override void Setup()
	{
	}
}
