using System;
using System.Collections.Generic;
using Phases.Rolling;
using UnityEngine;

/// <summary>
/// The game's manager in the scene: its cameras, the current view, the last rolled dish, and the
/// named sounds and particles it plays.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    [SerializeField] private AudioClip[] sounds;
    [SerializeField] private List<ParticleSystem> particles;
    [SerializeField] private SoundParameterization systemSfx;

    public Camera customerControllerVisionCamera;
    public Camera cameraGameplay;

    public RollingLevelObject LastRollingDish { get; set; }
    /// <summary>
    /// The rolled dish whose slices are served; none until a rolling has been played.
    /// </summary>
    public RollingLevelObject CurrentLevelMesh => LastRollingDish;
    public LevelData LevelData { get; set; }

    /// <summary>
    /// A copy of the prefab from the pool, under the manager.
    /// </summary>
    public GameObject InstantiateNewByPool(GameObject prefab)
    {
        return Lean.Pool.LeanPool.Spawn(prefab, transform);
    }

    public SoundParameterization SystemSfx => systemSfx;

    public ViewManager ViewManager { get; } = new ViewManager();

    public void PlaySound(string soundName, float pitch = 1f)
    {
        GetComponent<AudioSource>().pitch = pitch;
        GetComponent<AudioSource>().PlayOneShot(System.Array.Find(sounds, x => x.name == soundName));
    }

    /// <summary>
    /// Plays the named particle at a position; unless kept, it is removed once it has played.
    /// </summary>
    public void Particle(string particleName, bool keep, Vector3 position)
    {
        ParticleSystem particle = Instantiate(particles.Find(x => x.name == particleName), position, Quaternion.identity);
        particle.Play();
        if (!keep)
            Destroy(particle.gameObject, particle.main.duration);
    }

    public GameData GameData { get; } = new GameData();

    /// <summary>
    /// The rewards the player has been given to open: the chest's present, by its kind.
    /// </summary>
    public List<models.RewardBundleItem> ReceivedBundleRewards => Chest.Instance.Present == null ? new List<models.RewardBundleItem>()
        : new List<models.RewardBundleItem> { new models.RewardBundleItem { Type = models.RewardBundleItemType.Present, ContentId = Chest.Instance.Present.presentType.ToString() } };
    public bool IsFinish { get; set; }
    public bool IsOrderResult { get; set; }
    public bool IsDoctorMan { get; set; }
    public PrefabBank.DoctorType DoctorID { get; set; }
    public Action GenerateNextAction { get; set; }

    /// <summary>
    /// The levels go round: the saved level number past the last level starts the list again.
    /// </summary>
    public LevelData CurrentLevelData => GameResources.Instance.levels[PlayerData.Instance.level % GameResources.Instance.levels.Count];
    public LevelData NextLevelData => GameResources.Instance.levels[(PlayerData.Instance.level + 1) % GameResources.Instance.levels.Count];
    public int LevelCircle => PlayerData.Instance.level / GameResources.Instance.levels.Count;

    public int CurrentBankSize => PlayerData.Instance.teaBankMoney;

    /// <summary>
    /// Called at each level's start; nothing in the game reads a speed from it.
    /// </summary>
    public void SetSpeedCoeff(float playTime)
    {
    }
}
