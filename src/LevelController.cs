using System.Collections;
using UnityEngine;

/// <summary>
/// The level being played: its scene objects and its data.
/// </summary>
public class LevelController : Singleton<LevelController>
{
    [SerializeField] private LevelPrefab levelPrefab;
    [SerializeField] private LevelData levelData;

    public LevelPrefab LevelPrefab => levelPrefab;

    public LevelData LevelData => levelData;

    /// <summary>
    /// Set while the dish goes to the customer, as the level may yet be lost.
    /// </summary>
    public bool isPreparingToFail;

    public bool HeyEmojiSpawned { get; private set; }

    /// <summary>
    /// The level object of the phase being played.
    /// </summary>
    public LevelObject CurrentLevel => FindObjectOfType<LevelObject>();

    /// <summary>
    /// The customer greets the dish with a "hey" over its head, once a level.
    /// </summary>
    public IEnumerator SpawnHeyEmoji()
    {
        HeyEmojiSpawned = true;
        yield return new WaitForSeconds(0.2f);
        GameManager.Instance.Particle("HeyEmoji", false, CustomerController.Instance.Body.position + Vector3.up);
    }
}
