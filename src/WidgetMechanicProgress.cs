/*
 * Plays the progress reveal for the current mechanic stage. Show scales the widget in and then
 * runs ShowCoroutine, which sets the silhouette and sprites and asks FindPersents for the start
 * and target percent. Unless FindPersents returns early at 100%, it also saves the updated player
 * mechanic data. The fill bar then animates from start to target. A target of 100 leads into
 * OpenIngredientCoroutine, which flies out the silhouette, swaps in the real ingredient and turns
 * on the Update-driven swing of the shine. Hide stops the sequence coroutines and the scale tween.
 */
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WidgetMechanicProgress : MonoBehaviour, IScreenElement
{
	[Header("Progres UI")]
	[SerializeField] GameObject progressIngredientParent;
	[SerializeField] Image backIngredientImage;
	[SerializeField] Image fillImage;
	[SerializeField] TMPro.TMP_Text persentsText;
	[SerializeField] GameObject progressTopTextParent;
	[SerializeField] TMPro.TMP_Text progressTopText;

	[Header("Open Progress")]
	[SerializeField] GameObject openParent;
	[SerializeField] TMPro.TMP_Text openTopText;
	[SerializeField] Image openedIngredientImage;
	[SerializeField] TMPro.TMP_Text ingredientNameText;
	[SerializeField] RectTransform shyness;

	/// <summary>
	/// Set only once the reveal's shine has faded in; until then Update returns at once.
	/// </summary>
	bool isRotateShyness = false;

	public void Hide(bool immediately)
	{
		StopAllCoroutines();
		// Kills a pending show scale tween, whose OnComplete would otherwise start ShowCoroutine
		// after the hide.
		DOTween.Kill(transform);
		
		if (immediately)
		{
			gameObject.SetActive(false);
			return;
		}
		transform.DOScale(new Vector3(0, 0, 0), 0.5f)
			.SetEase(Ease.InBack).OnComplete(() => gameObject.SetActive(false));
	}

	public void Show(bool immediately)
	{
		// Kills a running hide scale tween, so its OnComplete cannot deactivate the shown widget.
		DOTween.Kill(transform);
		if (immediately)
		{
			gameObject.SetActive(true);
			transform.localScale = Vector3.one;
			StartCoroutine(ShowCoroutine());
			return;
		}
		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		transform.DOScale(new Vector3(1, 1, 1), 0.5f)
			.SetEase(Ease.OutBack).OnComplete(() => StartCoroutine(ShowCoroutine()));
	}

	private void Update()
	{
		if (!isRotateShyness)
			return;

		float newAngle;

		// Multiplying fixedTime by 8 gives a period of about 0.79 s. The phase shift and the
		// division by 2 keep sin in -0.5..0.5, starting at -0.5.
		float sin = Mathf.Sin(((Time.fixedTime * 8f) - (Mathf.PI / 2))) / 2;
		float width = 10;
		float delta = sin * width;

		// Delta has the sign of sin, so it only picks the branch. At sin = 0.5, Lerp(30, -20, 0.5)
		// gives 5 degrees. At sin = -0.5, Lerp(30, 85, 0.5) gives 57.5 degrees. The shine
		// therefore swings between 5 and 57.5 degrees, passing 30 at sin = 0.
		if (delta >= 0)
			newAngle = Mathf.Lerp(30, -20, sin);
		else
			newAngle = Mathf.Lerp(30, 85, -sin);


		shyness.rotation = Quaternion.AngleAxis(newAngle, Vector3.forward);
	}

	private IEnumerator ShowCoroutine()
	{
		var data = MechanicManager.instance.MechanicProgress.GetMechanicData();

		// show ordinary progress bar

		Inventory.Item item = Database.Instance.GetItemByName(data.currentStage.item);
		
		ShowIngredientSiluet(item);

		int startPersents = 0;
		int targetPersents = 0;

		// Must run before the fill, since it supplies both bounds.
		bool findedPersents = FindPersents(out startPersents, out targetPersents);

		openedIngredientImage.sprite = item.sprite;
		fillImage.sprite = item.sprite;

		// When nothing is found, the bar starts empty. When an entry is found, the bar is first
		// shown full at 100% with the top text hidden for 2.5 s, and the animation below then
		// restarts it from the start value.
		if (!findedPersents)
		{
			fillImage.fillAmount = 0;
			persentsText.text = 0 + "%";
		}
		else
		{
			fillImage.fillAmount = 1;
			persentsText.text = "100%";

			progressTopTextParent.SetActive(false);
			progressTopText.text = "";
			backIngredientImage.gameObject.SetActive(true);
			progressIngredientParent.SetActive(true);

			yield return new WaitForSeconds(2.5f);
		}

		if (startPersents != targetPersents)
		{
			float duration = 1;
			float delay =  0.5f;

			float differentPersents = (float)(targetPersents - startPersents);

			// The rate is the percent gap divided by 100, per second, so any gap fills within the
			// one-second duration. For example, start 20 and target 45 give 0.25 per second, so
			// 0.20 rises to 0.45 in one second.
			float speedFactor = differentPersents / (100 / duration);

			yield return new WaitForSeconds(delay);

			float targetUi = (float)startPersents / 100f;

			for (; ; )
			{
				targetUi += Time.deltaTime * speedFactor;

				// Clamping removes the last frame's overshoot, so the text ends on the exact
				// percent.
				if (targetUi >= (float)targetPersents / 100f)
				{
					targetUi = (float)targetPersents / 100f;

					fillImage.fillAmount = targetUi;
					persentsText.text = Mathf.RoundToInt(targetUi * 100).ToString() + "%";

					// Reaching 100% waits, then leaves the loop for the reveal below; a lower
					// target ends the sequence here.
					if (targetPersents == 100)
						yield return new WaitForSeconds(2.5f);
					else
						yield break;

					break;
				}

				fillImage.fillAmount = targetUi;
				persentsText.text = Mathf.RoundToInt(targetUi * 100).ToString() + "%";

				yield return null;
			}
		}
		else
		{
			// When start equals target, the fill is skipped and the reveal follows a short pause.
			yield return new WaitForSeconds(0.5f);
		}

		yield return StartCoroutine(OpenIngredientCoroutine());
	}

	private IEnumerator OpenIngredientCoroutine()
	{
		RectTransform rt;

		// Draws the silhouette above its siblings while it flies out.
		backIngredientImage.transform.SetAsLastSibling();

		// show ingetient

		Vector3 ingredientStartPnt = new Vector3(0f, 0f, 0f);
		Vector3 ingredientEndPnt = new Vector3(0f, -850f, 0f);
		Vector3 ingredientStartScale = new Vector3(0.1f, 0.1f, 0.1f);
		Vector3 ingredientEndScale = new Vector3(1f, 1f, 1f);

		float duration = 0.7f;
		float delay = duration;

		rt = backIngredientImage.GetComponent<RectTransform>();
		rt.anchoredPosition = ingredientStartPnt;
		backIngredientImage.transform.localScale = ingredientStartScale;
		backIngredientImage.DOFade(1, 0.5f);
		rt.DOAnchorPos(ingredientEndPnt, duration, false);
		backIngredientImage.transform.DOScale(ingredientEndScale, duration);

		// The wait matches the 0.7 s position and scale tweens, so the reveal starts once the
		// silhouette reaches y -850 at full size.
		yield return new WaitForSeconds(delay);

		//open ingredient
		openParent.SetActive(true);

		//inglog open text
		Vector3 ingLogOpenPnt = new Vector3(0, -650f, 0f);
		RectTransform openTopTextTransform = openTopText.GetComponent<RectTransform>();
		// The text's original Y is kept so it can be slid back at the end and used to place the
		// name panel.
		float positionY = openTopTextTransform.anchoredPosition.y;
		openTopTextTransform.DOAnchorPos(ingLogOpenPnt, -delay, false);

		//shine
		Vector3 shinpPnt = new Vector3(0f, -110f, 0f);
		shyness.anchoredPosition3D = shinpPnt;

		//ingredient image and name
		backIngredientImage.sprite = openedIngredientImage.sprite;

		var data = MechanicManager.instance.MechanicProgress.GetMechanicData();
		Inventory.Item item = Database.Instance.GetItemByName(data.currentStage.item);
		ingredientNameText.text = item.name;

		// aphase animation
		Color ingredientNameColor = ingredientNameText.color;
		// The name's alpha is zeroed so its fade starts from invisible.
		ingredientNameColor.a = 0;
		ingredientNameText.color = ingredientNameColor;

		// The silhouette image, which now holds the real sprite, fades out. The opened image fades
		// in after 0.5 s and the name after 1 s.
		backIngredientImage.DOFade(0, 0.5f);
		openedIngredientImage.DOFade(1, 0.5f).SetDelay(0.5f);
		ingredientNameText.DOFade(1, 0.5f).SetDelay(1f);
		shyness.GetComponent<Image>().DOFade(1, 0.5f);
		ingredientNameText.transform.parent.GetComponent<RectTransform>().DOAnchorPos3DY(-positionY + 100, 0.5f);

		yield return new WaitForSeconds(0.7f);

		// Starts Update's swing only once the shine has faded in.
		isRotateShyness = true;

		yield return new WaitForSeconds(0.3f);

		// activate top text
		openTopTextTransform.DOAnchorPos3DY(positionY, 0.7f);
	}

	private void ShowIngredientSiluet(Inventory.Item item)
	{
		Sprite siluetSprite;

		// Types without their own silhouette use the Default entry.
		if (MechanicManager.instance.SiluetSpriteAssets.ContainsKey(item.type))
			siluetSprite = MechanicManager.instance.SiluetSpriteAssets[item.type];
		else
			siluetSprite = MechanicManager.instance.SiluetSpriteAssets[MechanicIngredientType.Default];

		backIngredientImage.sprite = siluetSprite;
	}

	private bool FindPersents(out int startPersents, out int targetPersents)
	{
		var data = MechanicManager.instance.MechanicProgress.GetMechanicData();
		// Uses the previous stage's item; its id is matched against the progressIncreasing list.
		Inventory.Item item = Database.Instance.GetItemByName(data.prevStage.item);
		int key = item.id;

		var playerData = MechanicManager.instance.PlayerMechanicData;
		var progressIncreasing = MechanicManager.instance.PlayerMechanicData.progressIncreasing;

		// FirstOrDefault with x == key returns the key itself when present, or 0 when absent, and
		// FindIndex gives its position or -1. A start of 0 counts as not found.
		startPersents = progressIncreasing.FirstOrDefault(x => x == key);
		int startPersentsIndex = progressIncreasing.FindIndex(x => x == key);

		// A found entry that is last in the list gives a target of 100 and returns before the data
		// is remade or saved.
		if (startPersents != default && (startPersentsIndex + 1) >= progressIncreasing.Count)
		{
			targetPersents = 100;
			return true;
		}		
		// Otherwise the target is the next entry, or MechanicPersents[1] when nothing is found.
		targetPersents = startPersents != default ? progressIncreasing[startPersentsIndex + 1] : MechanicManager.MechanicPersents[1];

		playerData = MechanicManager.instance.RemakePlayerMechanicData(playerData, item);
		// Stored under MECHANIC_DATA, so later calls read the advanced progress.
		DataManager.json.SetMy(DataKeysJSON.MECHANIC_DATA, playerData);

		return startPersents != default;
	}
}
