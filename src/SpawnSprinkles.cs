/*
 * Spawn picks sprinklesForShake random prefabs through PoolObject.Spawn, each offset by up to
 * sprinkleRadius on x and y from the spawn point, then raises the static OnSpawned. Awake records
 * the object's starting transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnSprinkles : MonoBehaviour
{
    /// <summary>
    /// The event is static, so its handlers are shared by every instance.
    /// </summary>
    public static event System.Action OnSpawned;

    public Color SprinklesColor
    {
        get { return _sprinklesColor; }
    }

    public Transform SprinklesSpawnPosition
    {
        get { return sprinklesSpawnPosition; }
    }

    [SerializeField] private List<GameObject> sprinkles;
    [SerializeField] private Transform sprinklesSpawnPosition;
    [SerializeField] private int sprinklesForShake;
    [SerializeField] private float sprinkleRadius;

    [HideInInspector] public Vector3 startPosition;
    [HideInInspector] public Vector3 startRotation;
    [HideInInspector] public Vector3 startScale;

    [SerializeField] private Color _sprinklesColor;

    private void Awake()
    {
        startPosition = gameObject.transform.position;
        startRotation = gameObject.transform.rotation.eulerAngles;
        startScale = gameObject.transform.localScale;
    }

    public void Spawn()
    {
        // A count of 0 spawns nothing but still raises OnSpawned. An empty prefab list with a
        // positive count throws.
        for (int i = 0; i < sprinklesForShake; i++)
        {
            GameObject sprinkle = sprinkles[Random.Range(0, sprinkles.Count)];
            // The offset is a square in x and y around the spawn point; z is unchanged.
            PoolObject.Spawn(sprinkle, sprinklesSpawnPosition.position +
                new Vector3(Random.Range(-sprinkleRadius, sprinkleRadius), Random.Range(-sprinkleRadius, sprinkleRadius), 0), Quaternion.identity);
        }

        OnSpawned?.Invoke();
    }
}
