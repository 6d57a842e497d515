/*
 * Spins each eye transform about its local z axis every frame, setting an absolute angle from time
 * since level load multiplied by _rotateSpeed.
 */
using UnityEngine;

public class DollarFace : MonoBehaviour
{
    [SerializeField] private Transform[] _eyesTransforms;
    [SerializeField] private float _rotateSpeed;

    private void Update()
    {
        RotateEyes();
    }

    private void RotateEyes()
    {
        foreach (Transform t in _eyesTransforms)
        {
            t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, Time.timeSinceLevelLoad * _rotateSpeed);
        }
    }
}
