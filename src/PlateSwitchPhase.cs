/*
 * Launch builds the shelf and hooks the switch screen's tap, release and next-button handlers.
 * Update then moves the gripped plate by the shared progress t, using the press time that OnPress
 * and OnRelease keep. Launch must run before the first Update, because CurrentPlate indexes the
 * shelf. Complete unhooks the handlers, hides the screen and calls back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Choosing the plate. The plates stand on the shelf and one is in the player's grip: a tap
/// switches the grip to the next plate, holding brings the plate toward the table and letting go
/// before it stops brings it back. Once it stops at the table the next button sets it down.
/// </summary>
public class PlateSwitchPhase : MonoBehaviour
{
    [SerializeField] private List<Inventory.Plate> plates;
    /// <summary>
    /// Needs at least as many entries as plates, since plate i starts at shelfPositions[i].
    /// </summary>
    [SerializeField] private Transform[] shelfPositions;
    [SerializeField] private Transform endPoint;
    [SerializeField] private float holdTime = 0.25f;

    private readonly List<Plate> shelf = new List<Plate>();
    private ScreenPlateSwitch screen;
    private Action onComplete;
    private int current;
    /// <summary>
    /// -1 means no press is held.
    /// </summary>
    private float pressTime = -1f;
    /// <summary>
    /// Progress of the gripped plate toward the table, kept in 0..1 and reset to 0 on each switch.
    /// </summary>
    private float t;

    public Plate CurrentPlate => shelf[current];

    public void Launch(Action onComplete)
    {
        this.onComplete = onComplete;
        for (int i = 0; i < plates.Count; i++)
        {
            Plate plate = Instantiate(plates[i].platePrefab, shelfPositions[i].position, shelfPositions[i].rotation, transform).GetComponent<Plate>();
            plate.IsByReward = plates[i]._isByReward;
            plate.IsByIdle = plates[i]._isOnIdle;
            plate.LaunchPlate(endPoint, this);
            shelf.Add(plate);
        }
        CurrentPlate.SetAsActive();
        screen = InputController.Instance.PlateSwitch;
        screen.OnScreenTapped += OnPress;
        screen.OnScreenUp += OnRelease;
        screen.NextButton.Click(CurrentPlateNext);
        screen.Show(true);
        screen.SetNextButtonAs(ScreenPlateSwitch.TypeButton.Inactive, CurrentPlateNext);
    }

    /// <summary>
    /// The plate must be on the shelf, because its index becomes current.
    /// </summary>
    public void Select(Plate plate)
    {
        CurrentPlate.SetAsInactive();
        current = shelf.IndexOf(plate);
        t = 0f;
        CurrentPlate.SetAsActive();
    }

    public void Complete()
    {
        screen.OnScreenTapped -= OnPress;
        screen.OnScreenUp -= OnRelease;
        screen.NextButton.OnClickAction -= CurrentPlateNext;
        screen.Hide(false);
        onComplete();
    }

    private void Update()
    {
        // A press counts as a hold only once it has lasted holdTime seconds.
        bool holding = pressTime >= 0f && Time.time - pressTime >= holdTime;
        // A plate that has stopped stays put, and a plate resting on the shelf waits for a hold.
        if (CurrentPlate.IsStopped || !holding && t == 0f)
            return;
        // For example, if DropSpeed is 2 at 60 fps, t moves about 0.033 per frame, so it reaches 1
        // after half a second of holding; letting go runs it back down.
        t = Mathf.Clamp01(t + (holding ? Time.deltaTime : -Time.deltaTime) * Plate.DropSpeed);
        CurrentPlate.UpdateState(t);
        if (CurrentPlate.IsStopped)
        {
            screen.SetNextButtonAs(CurrentPlate.IsByReward ? ScreenPlateSwitch.TypeButton.Ads : ScreenPlateSwitch.TypeButton.Active, CurrentPlateNext);
            screen.NextButton.SetInteractable(true);
            screen.ShowNextButton();
        }
    }

    private void OnPress()
    {
        pressTime = Time.time;
        screen.FinishTutorilTap();
    }

    private void OnRelease()
    {
        // For example, with 3 plates and current 2, a tap made while t is 0 wraps the grip to
        // plate 0.
        bool tapped = Time.time - pressTime < holdTime;
        pressTime = -1f;
        if (tapped && t == 0f)
            Select(shelf[(current + 1) % shelf.Count]);
    }

    private void CurrentPlateNext()
    {
        // The next button does nothing until the plate has stopped.
        if (CurrentPlate.IsStopped)
            CurrentPlate.OnClickNext();
    }
}
