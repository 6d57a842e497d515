/*
 * Shows the customers of the current level and the levels after it at fixed spawn points. The line
 * is rebuilt whenever the component is enabled or the UpdateQueuePersonInIdle event fires, and
 * each rebuild destroys the persons made by the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class IdlePersonsQueue : MonoBehaviour
{
    [SerializeField] private Transform[] _personsSpawnPositions;

    private List<Person> personsInQueue;

    private void Awake()
    {
        Events.UpdateQueuePersonInIdle += UpdatePersonsInQueue;
    }

    private void OnEnable()
    {
        UpdatePersonsInQueue();
    }

    public void UpdatePersonsInQueue()
	{
        ClearPersonsQueue();
        var levels = GameResources.Instance.levels;
        for (int i = 0; i < _personsSpawnPositions.Length; i++)
		{
            // Spawn point i gets the level i places after the current one: with 10 levels, the
            // current one at index 8 and three points, levels 8 and 9 are spawned and the loop
            // stops.
            var levelIndex = levels.IndexOf(GameManager.Instance.CurrentLevelData)+ i;
            if (levelIndex >= levels.Count) break;
            AddPersonToQueueFromLevel(levelIndex, _personsSpawnPositions[i]);
        }
    }

    private void ClearPersonsQueue()
    {
        if (personsInQueue == null)
            personsInQueue = new List<Person>();

        for (int i = 0; i < personsInQueue.Count; i++)
        {
            var person = personsInQueue[i];
            // Unity's null comparison also catches persons already destroyed elsewhere, so they
            // are skipped.
            if (person != null)
                Destroy(person.gameObject);
        }

        personsInQueue.Clear();
    }

    private void AddPersonToQueueFromLevel(int levelNumber, Transform place)
    {
        var level = GameResources.Instance.levels[levelNumber];
        var person = Instantiate(level.Person, place);
        personsInQueue.Add(person);
    }
}
