/*
 * Represents one spawned level along the path. It finds its finish line and derives its start and
 * end points from the path length. It collects its surfaces and rolling obstacles and launches
 * them with staggered delays, and it keeps good and bad length totals as pieces register and
 * unregister. It also scores the meal as one to three stars from the customer's good and bad food
 * weights. LaunchByRollingPhaseData must run before Launch, since it fills the lists that Launch
 * walks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lean.Pool;
using PathCreation;
using UnityEngine;


public class LevelObject : MonoBehaviour
{
    private FinishLine finish;

    /// <summary>
    /// Looked up lazily and cached; while no FinishLine child exists it stays null and is searched
    /// for again on each access.
    /// </summary>
    public FinishLine Finish
    {
        get
        {
            if (finish == null)
                finish = GetComponentInChildren<FinishLine>();
            return finish;
        }
    }

    /// <summary>
    /// Starts Lenght units behind the level along -Z, raised 0.1 so it sits above the surface.
    /// </summary>
    public Vector3 StartingPoint => transform.position - (Vector3.forward * Lenght) + (Vector3.up * 0.1f);
    public Vector3 EndingPoint => transform.position - (Vector3.forward * Finish.finishLength);
    public List<ComplexSurface> Surfaces { get; private set; }
    public List<ComplexRollingObject> Objects { get; private set; }

    /// <summary>
    /// The object the level lies under.
    /// </summary>
    public GameObject Owner
    {
        get => transform.parent != null ? transform.parent.gameObject : null;
        set => transform.SetParent(value.transform, true);
    }

    public RollOrder RollOrder => GetComponentInChildren<RollOrder>();

    [SerializeField] private WokSurvingFinishPhase wokFinishSurvingPhase;

    public WokSurvingFinishPhase WokFinishSurvingPhase => wokFinishSurvingPhase;

    /// <summary>
    /// Takes the level's surfaces and obstacles and launches them for the rolling phase.
    /// </summary>
    public void LaunchByRollingPhaseData(RollingPhaseData rollingPhaseData)
    {
        Surfaces = GetComponentsInChildren<ComplexSurface>().ToList();
        Objects = GetComponentsInChildren<ComplexRollingObject>().ToList();
        Reset();
        Launch();
    }

    /// <summary>
    /// Gives the level back to the pool it came from.
    /// </summary>
    public void Kill()
    {
        LeanPool.Despawn(gameObject);
    }

    /// <summary>
    /// Path distance at PathCreator's actualDistance, shortened by 3 units.
    /// </summary>
    public float Lenght => PathCreator.Instance.GetPathDistance(PathCreator.Instance.actualDistance) - 3;

    public float TotalLenghtGoodSurfaces { get; private set; }
    public float TotalLenghtBadSurfaces { get; private set; }
    public float BadInfluence { get; private set; }

    private float _currentResult;

    public void AddBadInfluence(float inf)
    {
        BadInfluence += inf;
    }

    public float GetResultStars()
    {
        float playerFoodInPlate = CustomerController.Instance.goodMorsWeight;
        float totalFoodInPlate  = playerFoodInPlate + CustomerController.Instance.badMorsWeight;
        
        // Share of good food as a percentage. If both weights are 0 the ratio is NaN, every
        // comparison below fails and both tables return 3.
        var winPercentage = playerFoodInPlate / totalFoodInPlate * 100f;
        int winStars = BStars(winPercentage);
        // The looser AStars table can only raise the result, and only when more than two colours
        // were eaten.
        var multipleColorsEaten = CustomerController.Instance.eatedColors > 2;
        // For 78%, BStars gives 3 and AStars gives 2, so aStars is 3 and winStars stays 3.
        var aStars = AStars(winPercentage) > winStars ? AStars(winPercentage) : winStars;
        if (multipleColorsEaten && aStars > BStars(winPercentage))
            winStars = aStars;
        
        return winStars;
    }

    /// <summary>
    /// Bands: up to 50 gives 1, above 50 up to 75 gives 2, above 75 gives 3; for example 60 gives
    /// 2.
    /// </summary>
    private int BStars(float v)
    {
        if (v <= 50)
        {
            return 1;
        }
        else if (v > 50 && v <= 75)
        {
            return 2;
        }
        else 
        {
            return 3;
        }
    }
    
    /// <summary>
    /// Bands: up to 55 gives 1, up to 80 gives 2, above 80 gives 3.
    /// </summary>
    private int AStars(float v)
    {
        if (v <= 55)
        {
            return 1;
        }
        else if (v > 50 && v <= 80)
        {
            return 2;
        }
        else 
        {
            return 3;
        }
    }

    public void Launch()
    {
        // When any Key surface exists, Key surfaces are not launched here, and each KeyHolder
        // launches after 0.2 s plus an even share of 0.5 s; with two holders they start at 0.45 s
        // and 0.7 s.
        if (Surfaces.Any(x => x.SurfaceType == SurfaceType.Key))
        {
            keyHolderNumber = 1;
            int keyHolderCount = Surfaces.Count(x => x.SurfaceType == SurfaceType.KeyHolder);
            foreach (var surface in Surfaces.Where(x => x.SurfaceType != SurfaceType.Key))
            {
                if (surface.SurfaceType == SurfaceType.KeyHolder)
                    StartCoroutine(DoRegisterSurfaceDelay(surface, .2f + (.5f / keyHolderCount * keyHolderNumber ++)));
                else
                    surface.Launch(Finish.Position);
            }
        }
        else
        {
            foreach (var surface in Surfaces)
            {
                surface.Launch(Finish.Position);
            }
        }

        // Rolling objects start 0.01 s apart from 0.2 s: 0.2, 0.21, 0.22 and so on.
        int i = 0;
        foreach (var rolling in Objects)
        {
            rolling.Launch(.2f + (.01f * i ++));
        }
    }

    public void RegisterSurface(ComplexSurface surface, float delay)
    {
        StartCoroutine(DoRegisterSurfaceDelay(surface, delay));
    }

    private IEnumerator DoRegisterSurfaceDelay(ComplexSurface surface, float delay)
    {
        yield return new WaitForSeconds(delay);
        surface.Launch(Finish.Position);
    }
    
    /// <summary>
    /// Adds the surface's length to the good total and launches it at once; the delayed overload
    /// launches without counting any length.
    /// </summary>
    public void RegisterSurface(ComplexSurface surface)
    {
        TotalLenghtGoodSurfaces+= surface.PoliedLenght;
        surface.Launch(Finish.Position);
    }

    /// <summary>
    /// Only takes back the length that RegisterSurface added; the surface itself keeps running.
    /// </summary>
    public void UnregisterSurface(ComplexSurface surface)
    {
        TotalLenghtGoodSurfaces -= surface.PoliedLenght;
    }
    
    public void RegisterObject(ComplexRollingObject rollingObject)
    {
        TotalLenghtBadSurfaces += rollingObject.AfterSValue;
    }
    
    public void UnregisterObject(ComplexRollingObject rollingObject)
    {
        TotalLenghtBadSurfaces -= rollingObject.AfterSValue;
    }

    private void Update()
    {
    }

    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Numbering for the KeyHolder delays starts at 1, so even the first holder waits longer than
    /// 0.2 s.
    /// </summary>
    private int keyHolderNumber = 1;
    public void Reset()
    {
        keyHolderNumber = 1;
    }
}
