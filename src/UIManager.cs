using UnityEngine;

/// <summary>
/// The gameplay HUD's parts: the multiplier chain, the level's progress bar and the tutorial.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    [SerializeField] private WidgetXBoost chain;
    [SerializeField] private PhaseProgressBar progress;
    [SerializeField] private TutorialCanvas tutorialCanvas;
    [SerializeField] private GameObject prepareArrow;

    public WidgetXBoost Chain => chain;
    public PhaseProgressBar Progress => progress;
    public TutorialCanvas TutorialCanvas => tutorialCanvas;

    public void OpenPanel(PanelTag panel)
    {
        (panel == PanelTag.Tutorial ? tutorialCanvas.gameObject : prepareArrow).SetActive(true);
    }
}
