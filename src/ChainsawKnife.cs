/*
 * Unity component that holds a frame counter and a mesh renderer reference.
 */
using UnityEngine;

public class ChainsawKnife : MonoBehaviour
{
    private float _frameCount;
    private UnityEngine.MeshRenderer chainsawMR;

    void Start()
    {
    }

    void Update()
    {
    }
}
