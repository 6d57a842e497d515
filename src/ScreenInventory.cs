using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory screen holding a list of tabs and a back button.
/// </summary>
public class ScreenInventory : MonoBehaviour, IScreenElement
{
	[SerializeField]
	private List<InventoryScreen.InventoryTab> InventoryTabs;

	[SerializeField]
	private CustomButton backButton;

	private void Awake()
	{
	}

	public void Show(bool immediately)
	{
	}

	public void Hide(bool immediately)
	{
	}

	private void Back()
	{
	}
}
