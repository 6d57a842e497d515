namespace NewSoundSystem
{
    /// <summary>
    /// The game's sound events, played by name.
    /// </summary>
    public static class SoundEvents
    {
        /// <summary>
        /// The customer's "yum" for the level's rank, one sound for each count of stars.
        /// </summary>
        public static void PlayRankYum(int rank)
        {
            SoundManager.Instance.PlaySoundFromPool("RankYum" + rank);
        }
    }
}
