/*
 * Shows the player's current day on the road map each time the panel is enabled, deriving the day
 * from saved road state and tinting the badge by six-day block.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using TMPro;

public class RoadMapUI : MonoBehaviour
{
    [SerializeField] private Image _dayDisplayBackground;
    [SerializeField] private TextMeshProUGUI _dayDisplayText;
    [SerializeField] private Color[] _backgroundColors;

    public TextMeshProUGUI DayDisplayText => _dayDisplayText;
    public Image DayDisplayBackground => _dayDisplayBackground;

    private void OnEnable()
    {
        PlayerData data = PlayerData.Instance;
        int lastOrderDay, completedSheet;

        if (data.roadState == null)
        {
            lastOrderDay = 1;
        }
        else
        {
            // The last entry whose text contains Sheet gives the sheet number from its final
            // character, so Sheet2 gives 2. The number of Day entries for that sheet minus one
            // gives the day, so four entries yield 3.
            PlayerData.RoomItemState sheetItemState = data.roadState.Value.FindLast(x => x.Text.Contains("Sheet"));

            if (sheetItemState == null)
            {
                lastOrderDay = 1;
            }
            else
            {
                completedSheet = int.Parse(sheetItemState.Text[^1].ToString());
                lastOrderDay = data.roadState.Value.Where(x => x.Text.Contains($"Day") & x.Stage == completedSheet).Count() - 1;
            }
        }

        // Rebuilt on every enable, replacing any colours set in the inspector.
        _backgroundColors = new Color[]
        {
           new Color(0.19f, 0.20f, 0.27f), new Color(0.21f, 0.21f, 0.24f), new Color(0.17f, 0.17f, 0.20f), new Color(0.20f, 0.26f, 0.27f), new Color(0.19f, 0.18f, 0.28f), new Color(0.31f, 0.21f, 0.21f)
        };
        // Days 1 to 6 use the first colour and 7 to 12 the second. Any day past the sixth block
        // reuses the last colour.
        int bgIndex = Mathf.Clamp((lastOrderDay - 1) / 6, 0, _backgroundColors.Length - 1);
        _dayDisplayBackground.color = _backgroundColors[bgIndex];

        _dayDisplayText.text = lastOrderDay.ToString();
    }


}
