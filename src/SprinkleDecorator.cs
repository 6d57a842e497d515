/*
 * A decorator that shakes when decorating starts. It turns 90 degrees about its local y and moves
 * by diveDistanse over downShakingTime. It then turns the other way and returns to its start
 * height over upShakingTime, with tweens stepped in FixedUpdate. StopDecorate tilts it to (0, 90,
 * 0) and drops it one unit, and returning resets its scale to one. SpawnSprinkles adds a tinted
 * particle system and scatters sprinkle objects in a disc.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class SprinkleDecorator : Decorator
{
    [SerializeField] private Person.EmotionType customEmotion = Person.EmotionType.Normal;
    
    [SerializeField] private DishMainEffect _dishMainEffect;
    
    [SerializeField] private ParticleSystem sprinklesParticlePrefab;
    [SerializeField] private Transform spawnParticlePosition;
    [SerializeField] private Color particlesColor;
    [SerializeField] private float downShakingTime;
    [SerializeField] private float upShakingTime;
    [SerializeField] private AnimationCurve shakeCurve;
    [SerializeField] private float delayBetweenShakes;
    [SerializeField] private float diveDistanse;
    [Space
    ] [SerializeField] private List<GameObject> sprinkles;
    [SerializeField] private int sprinklesCountForShake;

    [SerializeField] private float sprinkleRadius;
    [SerializeField] private float _forceSpawnBoost;

    private Tweener rotationTweener;
    private Tweener moveTweener;
    private bool isShaking;
    private bool shakeIsComplete;

    public override void OnReturnDecorator()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }

    public override void StartDecorate()
    {
        StartCoroutine(Shaking());
    }

    public override void StopDecorate()
    {
        rotationTweener.Kill();
        moveTweener.Kill();
        rotationTweener = transform.DOLocalRotate(new Vector3(0, 90, 0), downShakingTime).SetEase(shakeCurve);
        moveTweener = transform.DOMoveY(transform.position.y - 1, downShakingTime).SetEase(Ease.InQuad);
    }

    private IEnumerator Shaking()
    {
        // Stops the tweens from an earlier shake or StopDecorate so they do not fight the new
        // ones.
        rotationTweener.Kill();
        moveTweener.Kill();

        if (!shakeIsComplete)
        {
            Vector3 startPosition = transform.position;
            Vector3 startRotation = transform.localEulerAngles;

            isShaking = true;

            // Targets come from the start rotation: with a start y of 0 the decorator turns to
            // -90, then to +90, ending 90 degrees past where it began.
            rotationTweener = transform.DOLocalRotate(new Vector3(startRotation.x, startRotation.y - 90, startRotation.z),
                downShakingTime).SetEase(shakeCurve).SetUpdate(UpdateType.Fixed);
            moveTweener = transform.DOMoveY(startPosition.y + diveDistanse, downShakingTime)
                .SetEase(Ease.InQuad).SetUpdate(UpdateType.Fixed); ;
            // Waits the tween's length so the up stroke starts when the down stroke ends.
            yield return new WaitForSeconds(downShakingTime);

            rotationTweener = transform.DOLocalRotate(new Vector3(startRotation.x, startRotation.y + 90, startRotation.z),
                upShakingTime).SetEase(shakeCurve).SetUpdate(UpdateType.Fixed);
            moveTweener = transform.DOMoveY(startPosition.y, upShakingTime)
                .SetEase(Ease.OutQuad).SetUpdate(UpdateType.Fixed); ;

            yield return new WaitForSeconds(upShakingTime);

            isShaking = false;
        }
    }

    private void SpawnSprinkles()
    {
        ParticleSystem particleSystem = Instantiate(sprinklesParticlePrefab, spawnParticlePosition.transform);
        var main = particleSystem.main;
        // main is a handle onto the particle system, so setting startColor on this copy changes
        // the spawned system.
        main.startColor = particlesColor;

        // Makes _forceSpawnBoost times sprinkleRadius tries; both are floats, so a radius of 2.5
        // gives three tries per round.
        for (int i = 0; i < _forceSpawnBoost; i++)
            for (int j = 0; j < sprinkleRadius; j++)
            {
                // Picks a point in the square of side 2 × sprinkleRadius around the spawn point.
                // The distance check keeps those inside the disc, about 79% of them, so radius 2
                // with boost 3 gives six tries and about five sprinkles.
                float spawnPosX = Random.Range(spawnParticlePosition.position.x - sprinkleRadius,
                    spawnParticlePosition.position.x + sprinkleRadius);
                float spawnPosZ = Random.Range(spawnParticlePosition.position.z - sprinkleRadius,
                    spawnParticlePosition.position.z + sprinkleRadius);

                Vector3 spawnPosition = new Vector3(spawnPosX, spawnParticlePosition.position.y, spawnPosZ);

                if (Vector3.Distance(spawnParticlePosition.position, spawnPosition) <= sprinkleRadius)
                    Instantiate(sprinkles[Random.Range(0, sprinkles.Count)], spawnPosition, new Quaternion(),
                        spawnParticlePosition);
            }
    }
}
