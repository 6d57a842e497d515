using UnityEngine;

/// <summary>
/// A barrier of the nigiri level that swings to and fro about its local Z axis, and flashes its
/// effect when the last tube was stopped inside the slider's judge area.
/// </summary>
public class SwingingBarrier : MonoBehaviour
{
    [SerializeField] private float angle = 20f;
    [SerializeField] private float speed = 2f;
    [SerializeField] private ParticleSystem perfectFX;

    private void Update()
    {
        transform.localRotation = Quaternion.Euler(0, 0, Mathf.Sin(Time.time * speed) * angle);
    }

    public void CheckPerfect()
    {
        NigiriLevel level = GetComponentInParent<NigiriLevel>();
        Vector2 area = level.uiSlider.m_JudgeArea.Value;
        if (level.extruder.lastFitPosition >= area.x && level.extruder.lastFitPosition <= area.y)
            perfectFX.Play();
    }
}
