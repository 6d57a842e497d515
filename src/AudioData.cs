/// <summary>
/// The sounds AudioManager plays; each indexes its clip.
/// </summary>
public enum AudioData
{
    machineMove,
    LongVarka,
    BallDrop,
    Rotating,
    KnifeServingCut,
    KnifeSliceReady,
    CameraCut,
    SwisherCut,
    InnerIngraidentCut,
    SliceInner,
    InnerIngraidentWait,
    SliceInGuillotineZone,
    SlicedOnInner
}
