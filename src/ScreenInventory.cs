/*
 * Inventory screen that wires its back button and tab buttons once in Awake; back pops the
 * UIScreens stack, and Show or Hide only toggle the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenInventory : MonoBehaviour, IScreenElement
{
	[SerializeField]
	private List<InventoryTab> InventoryTabs;

	[SerializeField]
	private CustomButton backButton;

	private void Awake()
	{
		backButton.Click(Back);
		foreach (InventoryTab tab in InventoryTabs)
		{
			// The lambda captures the loop's own tab, so each button compares against its own tab;
			// no tab is selected at start by this code.
			tab.button.Click(() => InventoryTabs.ForEach(t => t.content.SetActive(t == tab)));
		}
	}

	public void Show(bool immediately)
	{
		base.gameObject.SetActive(true);
	}

	public void Hide(bool immediately)
	{
		base.gameObject.SetActive(false);
	}

	private void Back()
	{
		UIScreens.Instance.Pop();
	}

	/// <summary>
	/// A tab's button shows its content and hides the other tabs' contents.
	/// </summary>
	[Serializable]
	public class InventoryTab
	{
		public CustomButton button;

		public GameObject content;
	}
}
