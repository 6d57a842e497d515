using System;

/// <summary>
/// The player's standing with the shop: the discount percent decides which location some
/// boundary levels lie in. And the level's sounds: the level's own, a little higher after each
/// level won, and the stars collected.
/// </summary>
public class GameData
{
    public static int playerDiscountPercent;

    public Sound level = new Sound { name = "Level" };

    public Sound starColect = new Sound { name = "StarColect" };

    [Serializable]
    public class Sound
    {
        public string name;

        public float pitch = 1f;

        public void Finish()
        {
            SoundManager.Instance.PlaySoundFromPool(name + "Finish");
        }

        public void PitchUp()
        {
            pitch += 0.05f;
        }
    }
}
