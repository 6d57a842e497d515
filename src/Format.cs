using System.Globalization;
using UnityEngine;

/// <summary>
/// Numbers as the UI shows them: 950, 1.5K, 2M.
/// </summary>
public static class Format
{
	private static readonly string[] Suffixes = { "", "K", "M", "B", "T" };

	public static string Number(float value)
	{
		int suffix = 0;
		while (Mathf.Abs(value) >= 1000f && suffix < Suffixes.Length - 1)
		{
			value /= 1000f;
			suffix++;
		}
		return (suffix == 0 ? Mathf.FloorToInt(value).ToString() : value.ToString("0.#", CultureInfo.InvariantCulture)) + Suffixes[suffix];
	}
}
