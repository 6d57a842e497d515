using System.Collections;
using UnityEngine;

public class SouceSurving : MonoBehaviour
{
    [SerializeField] private Souce[] _souces;

    [SerializeField] private float _instantiateYOffset;

    [SerializeField] private float _delayBetweenSpawnes;

    [SerializeField] private float _exitDelay;

    private Transform[] _soucePositions;

    private Transform _owner;

    private int _taken;

    public Souce[] Souces => _souces;

    /// <summary>
    /// Keeps the slots the drops will be poured on, one per drop.
    /// </summary>
    public void Prepare(Transform[] soucePositions)
    {
        _soucePositions = soucePositions;
    }

    /// <summary>
    /// Pours the drops on the prepared slots; their effects stay under this object.
    /// </summary>
    public void Launch()
    {
        StartCoroutine(Surv(_soucePositions, transform));
    }

    /// <summary>
    /// Readies one slot for each position of the dish; TakeFrom then fills them in order.
    /// </summary>
    public void Startup(Transform[] soucePositions, FinishDish dish)
    {
        Prepare(soucePositions);
        _souces = new Souce[soucePositions.Length];
        _owner = dish.transform;
        _taken = 0;
    }

    /// <summary>
    /// The drop carried by the given object flies to the next position of the dish.
    /// </summary>
    public void TakeFrom(Transform from)
    {
        var souce = from.GetComponentInChildren<Souce>();
        _souces[_taken] = souce;
        souce.LaunchTo(_soucePositions[_taken++].position, _owner);
    }

    /// <summary>
    /// Time Surv takes to launch the given number of drops, and then to let them settle.
    /// </summary>
    public float DurationDrop(int count)
    {
        return _delayBetweenSpawnes * count;
    }

    public float DurationSqueeze()
    {
        return _exitDelay;
    }

    public IEnumerator Surv(Transform[] soucePositions, Transform par)
    {
        // A zero delay yields nothing between spawns, so all drops launch in the same frame.
        var delay = _delayBetweenSpawnes != 0 ? new WaitForSeconds(_delayBetweenSpawnes) : null;

        for (int i = 0; i < _souces.Length; i++)
        {
            // Stops at whichever array is shorter; extra drops or extra positions are ignored.
            if (i == soucePositions.Length)
                break;
            var position = soucePositions[i].position;
            _souces[i].transform.SetPositionAndRotation(position, soucePositions[i].rotation);
            // Each drop starts at its slot and flies straight up or down by the Y offset, e.g. an
            // offset of -2 lands two units below the slot.
            _souces[i].LaunchTo(position + new Vector3(0, _instantiateYOffset, 0), par);
            if (delay != null)
                yield return delay;
        }

        if (_exitDelay != 0)
            yield return new WaitForSeconds(_exitDelay);
    }
}
