/*
 * Eases a value toward a target each frame, showing it on a slider and placing it in a zone.
 * UpdateLibraValue sets the target and Update redraws. LaunchLibraDisplay must first supply at
 * least two zone widths, because CheckForZone reads them.
 */
using UnityEngine;

public class Libra : MonoBehaviour
{
	[Header("PREFABS")]
	[SerializeField] private LibraDisplay _libraDisplay;

	[Header("PARAMETERS")]
	[SerializeField] Color perfectColor;
	[SerializeField] Color coolColor;
	[SerializeField] private Transform _displayBarTransform;

	// PRIVATE
	private float[] _zoneValues;
	private float _libraValue;
	private float _libraValueTarget;
	private SliderZone _currentSliderZone;

	private float velocity;

	private float lastDrawnValue;

	public bool isShowMessage;

	private float lastTimeShow = 0;

	public enum SliderZone
	{
		None, Orange, Green, Red
	}

	public float[] ZoneValues => _zoneValues;
	public Transform DisplayBarTransform => _displayBarTransform;

	public SliderZone CurrentSliderZone => _currentSliderZone;
	public float LibraValue => _libraValue;

	private void Awake()
	{

	}

	private void Update()
	{
		// Eases over about 0.1 seconds, and velocity carries the damping state between frames. The
		// redraw below happens only after a move of 0.01 or more.
		_libraValue = Mathf.SmoothDamp(_libraValue, _libraValueTarget, ref velocity, 0.1f);

		if (_libraValue != _libraValueTarget)
		{
			var difference = Mathf.Abs(_libraValue - lastDrawnValue);
			if (difference >= 0.01f)
			{
				// Maps -1..1 onto the slider's 0..1, so a value of -0.5 gives 0.25.
				_libraDisplay.UpdateProgress((_libraValue + 1.0f) / 2.0f);
				CheckForZone();
				lastDrawnValue = _libraValue;

			}
		}
	}

	public void LaunchLibraDisplay(float[] zoneValues)
	{
		_zoneValues = zoneValues;
		_libraDisplay.InitializeZones(zoneValues);
	}

	public void UpdateLibraValue(float libraValue)
	{
		var difference = Mathf.Abs(_libraValue - libraValue);
		// A jump of 0.5 or more shows the hint, at most once per four seconds and only while
		// isShowMessage is false.
		if (difference >= 0.5f)
		{
			if (!isShowMessage)
			{

				if (Time.time - lastTimeShow > 4.0f)
				{
					_libraDisplay.ShowMessage("Hold &\nRelease", Color.white, null);
					lastTimeShow = Time.time;
					this.isShowMessage = true;
				}
			}

		}

		this._libraValueTarget = libraValue;
	}

	/// <summary>
	/// The zones lie around the middle (0): within the first zone value it is Green, within both
	/// together Orange, beyond them Red.
	/// </summary>
	private void CheckForZone()
	{
		// With zone values 0.2 and 0.3, a value of -0.4 gives an offset of 0.4. That is past 0.2
		// but within 0.5, so the zone is Orange.
		float offset = Mathf.Abs(_libraValue);
		if (offset <= _zoneValues[0])
			_currentSliderZone = SliderZone.Green;
		else if (offset <= _zoneValues[0] + _zoneValues[1])
			_currentSliderZone = SliderZone.Orange;
		else
			_currentSliderZone = SliderZone.Red;
	}
}
