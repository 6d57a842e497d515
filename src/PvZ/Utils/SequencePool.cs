using DG.Tweening;

namespace PvZ.Utils
{
    /// <summary>
    /// Hands out DOTween sequences; DOTween takes a finished sequence back and reuses it.
    /// </summary>
    public class SequencePool
    {
        public Sequence Spawn()
        {
            return DOTween.Sequence();
        }
    }
}
