/*
 * A ScriptableObject asset that holds only an icon sprite.
 */
using UnityEngine;

namespace UIElements
{
    public class Icon : ScriptableObject
    {
        public Sprite iconSprite;
    }
}
