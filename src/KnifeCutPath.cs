using UnityEngine;

/// <summary>
/// Where the knife cuts a roll: one stick for each cut, in cutting order.
/// </summary>
[System.Serializable]
public class KnifeCutPath
{
    [SerializeField]
    private Stick[] _sticks = new Stick[0];

    public Stick[] Sticks => _sticks;

    [System.Serializable]
    public class Stick
    {
        /// <summary>
        /// Whether the cut goes through the roll's inner ingredient
        /// </summary>
        [SerializeField]
        private bool _isInnerIngradient;

        public bool IsInnerIngradient => _isInnerIngradient;
    }
}
