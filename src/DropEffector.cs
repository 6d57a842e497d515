/*
 * Holds references to a drop particle system and its DropPartiecle, and exposes both read-only.
 */
using UnityEngine;


public class DropEffector : MonoBehaviour
{
    [SerializeField] private ParticleSystem _dropEffect;
    public ParticleSystem DropEffect { get => _dropEffect; }

    [SerializeField] private DropPartiecle _dropPartiecle;
    public DropPartiecle DropPartiecle { get => _dropPartiecle; }
}
