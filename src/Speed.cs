/*
 * Defines four speed stages for a PlayerRoll, each reporting a fixed speed through its property.
 * OnPrepare caches the PlayerRoll, and OnEnter and OnExit read that cached reference, so OnPrepare
 * has to run first. Speed1, Speed2 and Speed3 start their particle effect on entry and move
 * PlayerManager.AfterGameSpace to the roll's position plus a boost offset. On exit they apply a
 * decrease offset only when _decreaseMode is set. Speed3 also swaps the two roll materials'
 * colours while it is active and restores them on exit.
 */
using UnityEngine;

public class Speed0 : IXSystemStage
{
    public float rollSpeed;

    private PlayerRoll _playerRoll;

    /// <summary>
    /// The getter always returns 0.01 and the setter discards whatever is assigned, so this stage's
    /// speed can't be changed through the property.
    /// </summary>
    public float speed { get { return 0.01f; } set {} }
    public void OnEnter(int direction)
    {

    }

    public void OnExit(int direction)
    {

    }

    /// <summary>
    /// Stores the roll that the other callbacks of this stage work on.
    /// </summary>
    public void OnPrepare(PlayerRoll playerRoll)
    {
        _playerRoll = playerRoll;
    }

    public void OnStay()
    {

    }
}

public class Speed1 : IXSystemStage
{
    public float rollSpeed;

    private PlayerRoll _playerRoll;

    public ParticleSystem speedParticle;

    [Space(16)]
    [Header("Configration")]
    [SerializeField] private bool _decreaseMode;
    [Range(0, 1)] public float _cameraBoostPercent;
    
    /// <summary>
    /// Fixed at 0.017, and the setter ignores assigned values.
    /// </summary>
    public float speed { get { return 0.017f; } set { } }
    public void OnEnter(int direction)
    {
        speedParticle.gameObject.SetActive(true);
        speedParticle.Play();

        // Runs after the particle starts, and needs _playerRoll from OnPrepare to be set already.
        UpdateCameraBoost();
    }
    
    private void UpdateCameraBoost()
    {
        // The x coordinate is kept and only y is shifted: a roll at (2, 5) with BoostTopLeftOffset
        // 3 gives AfterGameSpace (2, 8).
        PlayerManager.Instance.AfterGameSpace = new Vector2(_playerRoll.possition.x,  _playerRoll.possition.y + PlayerManager.Instance.BoostTopLeftOffset);
    }

    public void OnExit(int direction)
    {
        // With _decreaseMode off, AfterGameSpace keeps the boosted value written in OnEnter after
        // the stage is left.
        if (!_decreaseMode)
            return;
            
        PlayerManager.Instance.AfterGameSpace = new Vector2(_playerRoll.possition.x,  _playerRoll.possition.y + PlayerManager.Instance.DecraseTopLeftOffset);
    }

    public void OnPrepare(PlayerRoll playerRoll)
    {
        _playerRoll = playerRoll;
    }

    public void OnStay()
    {

    }
}

public class Speed2 : IXSystemStage
{
    public float rollSpeed;

    private PlayerRoll _playerRoll;

    public ParticleSystem speedParticle;

    [Space(16)]
    [Header("Configration")]
    [SerializeField] private bool _decreaseMode;
    [Range(0, 1)] public float _cameraBoostPercent;
    
    /// <summary>
    /// Fixed at 0.03, and the setter ignores assigned values.
    /// </summary>
    public float speed { get { return 0.03f; } set { } }
    public void OnEnter(int direction)
    {
        speedParticle.gameObject.SetActive(true);
        speedParticle.Play();

        UpdateCameraBoost();
    }
    
    private void UpdateCameraBoost()
    {
        PlayerManager.Instance.AfterGameSpace = new Vector2(_playerRoll.possition.x,  _playerRoll.possition.y + PlayerManager.Instance.BoostTopLeftOffset);
    }

    public void OnExit(int direction)
    {
        if (!_decreaseMode)
            return;
            
        PlayerManager.Instance.AfterGameSpace = new Vector2(_playerRoll.possition.x,  _playerRoll.possition.y + PlayerManager.Instance.DecraseTopLeftOffset);
    }

    public void OnPrepare(PlayerRoll playerRoll)
    {
        _playerRoll = playerRoll;
    }

    public void OnStay()
    {

    }
}

public class Speed3 : IXSystemStage
{
    public float rollSpeed;

    private PlayerRoll _playerRoll;

    public ParticleSystem speedParticle;

    public Color colorA;

    public Color colorB;

    [Space(16)]
    [Header("Configration")]
    [SerializeField] private bool _decreaseMode;
    [Range(0, 1)] public float _cameraBoostPercent;
    
    private Color previusColorA;
    
    private Color previusColorB;

    /// <summary>
    /// Fixed at 0.1, the highest of the four stages, and the setter ignores assigned values.
    /// </summary>
    public float speed { get { return 0.1f; } set { } }
    
    public void OnEnter(int direction)
    {
        speedParticle.gameObject.SetActive(true);
        speedParticle.Play();

        // The current colours are read before SetColor overwrites them; reversing the order would
        // save colorA and colorB and make OnExit restore the wrong colours.
        previusColorA = _playerRoll.materialIleri.GetColor("_Color");
        previusColorB = _playerRoll.materialGeri.GetColor("_Color");

        _playerRoll.materialIleri.SetColor("_Color", colorA);
        _playerRoll.materialGeri.SetColor("_Color", colorB);
        
        UpdateCameraBoost();
    }
    
    private void UpdateCameraBoost()
    {
        PlayerManager.Instance.AfterGameSpace = new Vector2(_playerRoll.possition.x,  _playerRoll.possition.y + PlayerManager.Instance.BoostTopLeftOffset);
    }

    public void OnExit(int direction)
    {
        // Colours are restored before the _decreaseMode check, so they come back even when the
        // camera offset is left alone; without a prior OnEnter these fields hold default(Color),
        // all zero.
        _playerRoll.materialIleri.SetColor("_Color", previusColorA);
        _playerRoll.materialGeri.SetColor("_Color", previusColorB);
        
        if (!_decreaseMode)
            return;
      
        // Same rule as the other stages: the y coordinate becomes the roll's y plus
        // DecraseTopLeftOffset, and x is unchanged.
        PlayerManager.Instance.AfterGameSpace = new Vector2(_playerRoll.possition.x, _playerRoll.possition.y + PlayerManager.Instance.DecraseTopLeftOffset);
    }
    
    public void OnPrepare(PlayerRoll playerRoll)
    {
        _playerRoll = playerRoll;
    }

    public void OnStay()
    {

    }
}
