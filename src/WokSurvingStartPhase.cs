using System;
using DG.Tweening;
using UnityEngine;

public class WokSurvingStartPhase : MonoBehaviour
{
    private ISurvDish _wok;
    [SerializeField] private Camera _camera;
    
    [Header("Wok Position")]
    [SerializeField] private Transform _wokSpawnPosition;
    [SerializeField] private float _startYOffset;
    [SerializeField] private AnimationCurve _dropToTableCurve;
    [SerializeField] private float _durationToTable;
    
    [SerializeField] private Libra _libra;
    
    [SerializeField] private GameObject _wokFallEffectPrefab;
    
    public ISurvDish Wok => _wok;

    public event Action OnComplete;

    public WokPhaseType WokPhaseType => WokPhaseType.Start;

    /// <summary>
    /// Where the product (the dish) is made when no soup is there to make it at.
    /// </summary>
    public GameObject ProductObject => _wokSpawnPosition.gameObject;
    
    public void Launch<T>(T wok) where T : ISurvDish
    {
        _wok = wok;
        
        WokCapManager capManager = TransactionService.Container.Resolve<WokCapManager>();
        
        if (capManager.Value < 0)
            capManager.SetValue(1f);
        
        UpdateWokPosition();
        LaunchDropParticle();
    }
    
    public void LaunchLibra(float[] libraZones) => _libra.LaunchLibraDisplay(libraZones);
    
    private void UpdateWokPosition()
    {
        _wok.WokMesh.transform.position = new Vector3(_wokSpawnPosition.position.x,
            _wokSpawnPosition.position.y + _startYOffset, _wokSpawnPosition.position.z);

        RaycastHit hit;
        if (Physics.Raycast(_wokSpawnPosition.position, Vector3.down, out hit, 10f, 1 << LayerMask.NameToLayer("WokPlates")))
        {
            _wok.WokMesh.transform.position = new Vector3(_wok.WokMesh.transform.position.x, hit.point.y + _startYOffset, 
                _wok.WokMesh.transform.position.z);
#if UNITY_EDITOR
            Debug.DrawLine(_wokSpawnPosition.position, hit.point, Color.red, 2f);
#endif

            _wok.WokMesh.transform.Rotate(59f, 20f, 29f);
            DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
            sequence.Append(_wok.WokMesh.transform.DOMove(new Vector3(0f, 0.035f, 0f), _durationToTable)
                .SetEase(_dropToTableCurve));
            sequence.Join(_wok.WokMesh.transform.DORotate(Vector3.zero, _durationToTable));

            sequence.onComplete += () =>
            {
                transform.DORotate(Vector3.up * 70f, 1f);
                WokOnPlateHandler();
            };
        }
    }

    private void UpdateCameraPosition()
    {
        DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();

        var cameraTransformer = TransactionService.Container.Resolve<CameraTransformer>();
        var cameraProvider = TransactionService.Container.Resolve<CameraProviderService>();
        
        sequence.Append(_camera.transform.DOLocalMoveY(0, 1.5f));
        sequence.Join(_camera.transform.DOLocalMoveZ(-6, 1.5f).SetEase(Ease.Linear));
        sequence.Join(_camera.transform.DOLocalRotate(new Vector3(15, 0, 0), 1.5f).OnStart(()=>
        {
            cameraTransformer.centerWokTransform = _wok.WokMesh.transform;
        }));

        sequence.onComplete += cameraProvider.SetCameraToPlay;
        sequence.onComplete += cameraProvider.SetCameraWokAsDynamicRatio;
    }
    
    private void WokOnPlateHandler()
    {
        var container = TransactionService.Container;
        var wokManager = container.Resolve<WokManager>();
        var wokMover = container.Resolve<WokTransformer>();
        var wokFollowTouch = container.Resolve<WokTouchFollower>();
        var survingStage = container.Resolve<WokSurvingPhase>();
        var soundService = container.Resolve<GameSoundService>();
        var cameraTransformer = container.Resolve<CameraTransformer>();
        var wokCapManager = container.Resolve<WokCapManager>();

        _wok.WokMesh.transform.SetParent(wokManager.WokParent.transform);
        _wok.WokCapMesh.transform.SetParent(wokManager.KrishkaParent.transform);
        cameraTransformer.centerWokTransform = wokManager.WokParent.transform;

        wokManager.AddDish(_wok);
        
        wokMover.LaunchTransformer();
        wokMover.OnWokTransformed += survingStage.Launch;
        wokMover.OnWokTransformed += () => OnComplete?.Invoke();

        UpdateCameraPosition();

        wokFollowTouch.StartTransform();
        wokCapManager.StartEvent();

        soundService.PlayTableActivateSound();
    }

    /// <summary>
    /// The phase is over: it completes no more, nor launches the serving again, and goes with its
    /// dish a second later, as the wok's start phase data lets its tweens finish.
    /// </summary>
    public void Clear()
    {
        OnComplete = null;
        TransactionService.Container.Resolve<WokTransformer>().OnWokTransformed -= TransactionService.Container.Resolve<WokSurvingPhase>().Launch;
        Destroy(gameObject, 1f);
    }

    private void LaunchDropParticle()
    {
        GameObject particle = Instantiate(_wokFallEffectPrefab, transform.position, Quaternion.identity);
        particle.transform.localScale *= 0.7f;
    }
}
