/*
 * Runs the slicing phase. Prepare stops the player, spawns and raises the level, creates the
 * progress bar and registers the phase as an order; Launch initializes the player with that level.
 * Each frame a touch drag turns the level, and once the knife comes within 0.5 of the finish line
 * the finish plays and the slices hide. A timed coroutine then enables the magnet of slices near
 * the player, prepares the progress bar and completes the phase. GetResult returns the influence
 * last passed to UpdateBadObstacleInfluence.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class FishSlicePhase : MonoBehaviour, IOrder
{
    [SerializeField]
    private SlicePlayer player;

    
    public bool IsAccount => true;

    [ReadOnly, ShowInInspector]
    public FishSliceLevel Level { get; private set; }

    [SerializeField]
    private Sprite tutorialSprite;

    [SerializeField]
    private PhaseProgressBar _phaseProgressBarPrefab;

    public SlicePlayer SlicePlayer => player;

    [SerializeField]
    private float trainForce = 1f;

    /// <summary>
    /// Strength the slices are sent to the knife with.
    /// </summary>
    public float TrainForce => trainForce;

    /// <summary>
    /// The level's slices in their order along the fish.
    /// </summary>
    public Slice[] FishSlices => Level.Slices.OrderBy(x => x.Order).ToArray();

    private PhaseProgressBar _phaseProgressBar;

    private void Update()
    {
        if(Input.touchCount > 0)
        {
            var touch = Input.touches[0];
            var moveVector = new Vector3(touch.deltaPosition.x, 0, touch.deltaPosition.y);
            // The touch delta in pixels becomes degrees about the level's local axes: a 5 pixel
            // horizontal drag turns it 5 degrees about X, vertical drags turn it about Z. This
            // runs even in Level state or after the finish.
            Level.transform.rotation *= Quaternion.Euler(moveVector);
        }

        // Finish detection runs until the finish is found, while the game state is not Level.
        if (GameStateManager.State == GameState.Level || isFinish)
        {
            return;
        }

        // Compared with the nearest stored point of the finish line.
        if (Vector3.Distance(SlicePlayer.KnifeRoot.position,
            Level.GetClosestLine(SlicePlayer.KnifeRoot.position)) < 0.5f)
        {
            var slices = Level.Slices.OrderBy(x => x.Order).ToArray();
            var lastSlice = slices.Last();
            // Finish target: 3 above the last slice in order, shifted randomly by -3 to 3 in x and
            // 10 to 20 in z.
            var position = lastSlice.transform.position +
                new Vector3(Random.Range(-3f, 3f), 3, Random.Range(10f, 20f));

            isFinish = true;
            StartCoroutine(ActivateProgressBar());
            SlicePlayer.PlayFinish(position);
            foreach (Slice item in slices)
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    public void Prepare(GameObject levelPrefab)
    {
        player.StopSimulate();
        var level = Instantiate(levelPrefab).GetComponent<FishSliceLevel>();
        level.Prepare();
        level.transform.position += new Vector3(0, 40, 0);
        Level = level;
        _phaseProgressBar = Instantiate(_phaseProgressBarPrefab);
        RegisterOrder();
        
    }
    public OrderPhaseType PhaseType => OrderPhaseType.FrezePhase;

    public void RegisterOrder()
    {
        Order.Register(this);
    }

    public int GetResult()
    {
        return _badObstaclesInfluence;
    }

    public void SetKnife(GameObject knifePrefab)
    {
        player.LaunchPhysicsKnife(knifePrefab);
    }

    public void Launch()
    {
        // Clears isFinish so the finish check can fire again.
        player.Initialize(Level, true, false);
        isFinish = false;
        player.effects.SetActive(false);
    }

    public void UpdateBadObstacleInfluence(int obstacleInfluence)
    {
        _badObstaclesInfluence = obstacleInfluence;
    }

    private bool isFinish;

    private int _badObstaclesInfluence;

    private IEnumerator ActivateProgressBar()
    {
        yield return new WaitForSeconds(SlicePlayer.DurationDroping);
        foreach (Slice slice in Level.Slices)
        {
            // Only slices within 0.3 of the player get their magnet enabled; each needs an
            // ExtrudedTubeMagnet.
            if (Vector3.Distance(slice.transform.position, SlicePlayer.transform.position) <= 0.3f)
            {
                var tube = slice.GetComponent<ExtrudedTubeMagnet>();
                tube.magnetGO.SetActive(true);
            }
        }
        yield return new WaitForSeconds(SlicePlayer.DurationDroping);
        _phaseProgressBar.transform.localScale = Vector3.zero;
        // After two DurationDroping waits the progress bar starts at zero scale and is prepared
        // with the slice count.
        isFinish = true;
        _phaseProgressBar.Prepare(Level.Slices.Count,this);
        player.StopSimulate();
        player.effects.SetActive(true);
        OrderManager.Instance.LastComplited = this;
        OrderManager.Instance.CompliteGamePhase();
    }

    private void OnDrawGizmos()
    {
        if (Level == null || Level.Slices == null)
        {
            return;
        }
        foreach (Slice slice in Level.Slices.OrderBy(x => x.Order))
        {
            // Draws each slice's To vector from its position, in slice order.
            Gizmos.DrawLine(slice.transform.position, slice.transform.position + slice.extruderShapeData.data.To);
        }
    }
}
