/*
 * Drives device haptics through NiceVibrations' MMVibrationManager from one singleton, with
 * platform flags choosing which call runs. Setup switches haptics on or off from the saved
 * vibration setting. There are three routes: one-shot calls (VibrateByType, QuickVibrate), timed
 * bursts (AmountOfQuickVibrate) and a repeating loop. UpdateVibrationByX or UpdateVibrationByType
 * start that loop when isActive is set and no loop is running. The loop repeats at a delay picked
 * by the last X value until isActive is cleared or StopVibration is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.NiceVibrations;
using SaveSystem;
using UnityEngine;

public class VibrationInitiator : Singleton<VibrationInitiator>
{
    #region Serialize Fields

    /// <summary>
    /// Gates the repeating loop, and is checked both before it starts and on every pass.
    /// </summary>
    [SerializeField] private bool isActive = false;
    [SerializeField] private bool isOnAndroidEnabled = false;
    [SerializeField] private bool isOnIosEnabled = false;
    [SerializeField] private bool androidRollingVibration = false;
    
    [Header("Values")]
    [SerializeField, Range(0, 1)] private float _sharpness;
    [SerializeField, Range(0, 1)] private float _intensity;

    [Space(16)]
    [SerializeField] private uint _x1IosFrameDelay;
    [SerializeField] private uint _x2IosFrameDelay;
    [SerializeField] private uint _x3IosFrameDelay;
    [SerializeField] private uint _x4IosFrameDelay;

    [Header("Type")]
    [SerializeField] private HapticTypes _hapticType;

    [Space(16)]
    [SerializeField] private uint _x1AndroidFrameDelay;
    [SerializeField] private uint _x2AndroidFrameDelay;
    [SerializeField] private uint _x3AndroidFrameDelay;
    [SerializeField] private uint _x4AndroidFrameDelay;

    /// <summary>
    /// Chooses the loop delay; it is set by UpdateVibrationByX and read again on every pass.
    /// </summary>
    private int _currentX = 0;
    
    public static int light, medium, heavy, success, warning, failure, selection;

    /// <summary>
    /// Non-null while the repeating loop runs, which stops the update methods from starting a
    /// second loop.
    /// </summary>
    private Coroutine _vibrationCoroutine;
    private ComplexSurface.IngredientTypes currentIngredient;
    
    /// <summary>
    /// True from the start of a burst until after its last wait.
    /// </summary>
    private bool _isPlayingBurst = false;

    [Serializable]
    public class VibrationPallete
    {
        public ComplexSurface.IngredientTypes ingredientType;
        public float intensity;
        public float sharpness;
    }

    [Space(16)]
    [Header("Configration")] 
    [SerializeField] private List<VibrationPallete> vibrationTypes;
    public List<VibrationPallete> VibrationPalletes => vibrationTypes;

    #endregion

    #region Mono Behaviour

    protected override void Setup()
    {
        MMVibrationManager.SetHapticsActive(SaveController.IsVibrationOn);
    }

    #endregion

    #region Update

    public void UpdateSharpnessOfIngredient(VibrationPallete pallete, float newSharpness)
    {
        // Only the type of the passed palette is used to find the first entry with a matching
        // ingredient, and that entry gets the new sharpness. Later entries with the same type stay
        // unchanged.
        VibrationPalletes.FirstOrDefault(x=> x.ingredientType == pallete.ingredientType).sharpness = newSharpness;
    }

    public void UpdateIntensityOfIngredient(VibrationPallete pallete, float newIntensity)
    {
        VibrationPalletes.FirstOrDefault(x=> x.ingredientType == pallete.ingredientType).intensity = newIntensity;
    }
    
    public void VibrateByType(HapticTypes hapticType)
    {
        // Only Success, Error and MediumImpact vibrate and log; every other type does nothing.
        switch (hapticType)
        {
            case HapticTypes.Success:
                MMVibrationManager.Haptic(hapticType);
                Debug.Log("VibrateByType " + hapticType);
                break;
            
            case HapticTypes.Error:
                MMVibrationManager.Haptic(hapticType);
                Debug.Log("VibrateByType " + hapticType);
                break;
            
            case HapticTypes.MediumImpact:
                MMVibrationManager.Haptic(hapticType);
                Debug.Log("VibrateByType " + hapticType);
                break;
        }
    }

    public void AmountOfQuickVibrate(int amount, float delay )
    {
        // A request made while a burst is playing is dropped, not queued.
        if (_isPlayingBurst)
            return;
        
        StartCoroutine(PlayBurst(amount, delay));
    }

    /// <summary>
    /// For amount 5 and delay 0.2 this gives five pulses about 0.2 s apart, and the flag clears
    /// about 1 s after the start because the wait follows each pulse.
    /// </summary>
    private IEnumerator PlayBurst(int amount, float delay)
    {
        _isPlayingBurst = true;
        for (var i = 0; i < amount; i++)
        {
            if (isOnIosEnabled)
                MMVibrationManager.Haptic(HapticTypes.SoftImpact);
                      
            // On Android each pulse uses the preset _hapticType, not a palette's intensity and
            // sharpness.
            if (isOnAndroidEnabled)
                QuickVibrate();
                      
            yield return new WaitForSeconds(delay);
        }

        _isPlayingBurst = false;
    }

    public void QuickVibrate()
    {
        MMVibrationManager.Haptic(_hapticType);
    }
    
    public void QuickVibrate(float intensity, float sharpness)
    {
        // Unlike the private Vibrate(float, float), this overload sends the transient haptic
        // without checking isOnAndroidEnabled.
        MMVibrationManager.TransientHaptic(intensity,sharpness,this);
    }

    public void UpdateVibrationByX(int x)
    {
        _currentX = x;
        
        // If a loop is already running, only _currentX changes, and the loop picks it up on its
        // next delay.
        if(isActive && _vibrationCoroutine == null)
            InitiateVibration();
    }
    
    public void UpdateVibrationByType(ComplexSurface.IngredientTypes ingredientType)
    {
        currentIngredient = ingredientType;

        if(isActive && _vibrationCoroutine == null)
            InitiateVibration();
    }

    private void InitiateVibration()
    {
        _vibrationCoroutine = StartCoroutine(Vibrating());
    }

    public void StopVibration()
    {
        // Sends a zero-strength transient, which only goes out when Android is enabled.
        Vibrate(0, 0);
        if(_vibrationCoroutine != null)
            StopCoroutine(_vibrationCoroutine);
        _vibrationCoroutine = null;
    }

    private IEnumerator Vibrating()
    {
        while (true)
        {
            // When isActive has been cleared, the loop ends and clears its handle so a later
            // update can start it again.
            if (!isActive)
            {
                StopVibration();
                _vibrationCoroutine = null;
                yield break;
            }

            if (isOnIosEnabled)
                Vibrate();
                    
            if (isOnAndroidEnabled)
                MMVibrationManager.TransientHaptic(_intensity, _sharpness, this);
            
            // The delay is worked out again on each pass, so a new X takes effect after the
            // current wait.
            yield return new WaitForSeconds(GetFrameDelay(_currentX));
        }
    }

    /// <summary>
    /// For x 2 on iOS with _x2IosFrameDelay 50, the result is 0.05 s. When both platform flags are
    /// on, the iOS delay wins. Any other x, including the starting 0, waits 1 s.
    /// </summary>
    private float GetFrameDelay(int x)
    {
        switch (x)
        {
            case 1:
                return isOnIosEnabled ? _x1IosFrameDelay * 0.001f : _x1AndroidFrameDelay * 0.001f;
            case 2:
                return isOnIosEnabled ? _x2IosFrameDelay * 0.001f : _x2AndroidFrameDelay * 0.001f;
            case 3:
                return isOnIosEnabled ? _x3IosFrameDelay * 0.001f : _x3AndroidFrameDelay * 0.001f;
            case 4:
                return isOnIosEnabled ? _x4IosFrameDelay * 0.001f : _x4AndroidFrameDelay * 0.001f;
            default:
                return 1;
        }
    }
    
    /// <summary>
    /// The iOS loop uses the preset haptic type, not the intensity and sharpness fields.
    /// </summary>
    private void Vibrate() => MMVibrationManager.Haptic(_hapticType);

    private void Vibrate(float intensity, float sharpness)
    {
        if (!isOnAndroidEnabled)
            return;

        MMVibrationManager.TransientHaptic(intensity, sharpness, this);
    }

    #endregion
}
