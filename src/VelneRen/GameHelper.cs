namespace VelneRen
{
    public static class GameHelper
    {
        /// <summary>
        /// Seconds as the timers show them: 3725 gives "01:02:05"; a negative count shows as zero.
        /// </summary>
        public static string ConvertSecondToHourMinSecond(int seconds)
        {
            seconds = System.Math.Max(seconds, 0);
            return $"{seconds / 3600:00}:{seconds / 60 % 60:00}:{seconds % 60:00}";
        }
    }
}
