using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DecorationsBox : MonoBehaviour
{
    [SerializeField] private Transform[] decoratorsPositions;
    [SerializeField] private Transform rewardDecorationPosition;
    [SerializeField] private Animator rewardDecoratorAnimator;
    [SerializeField] private Transform starsVFX;
    private List<Decorator> decorators;
    private Decorator rewardDecorator;
    private Inventory.Decorator inventoryRewardDecorator;
    private Tweener rewardDecoratorTweener;
    private bool isRewardWatched = false;

    public void SetDecorators(List<Inventory.Decorator> commonDecorators)
    {
    }

    public void SetRewardDecorator(Inventory.Decorator decorator)
    {
    }

    public void ReturnDecorator(Decorator decorator)
    {
    }

    public void TryGetDecorator(Decorator decorator, Action<Decorator> AfterGettingAction)
    {
    }

    void StartAnimateRewardDecorator()
    {
        rewardDecoratorTweener = rewardDecorator.transform.DOLocalRotateQuaternion(Quaternion.Euler(90f, 0f, 65), 0.25f);
        // Six incremental loops of 0.25 s each give about 1.5 s of spinning before the reward is
        // added.
        rewardDecoratorTweener.SetLoops(6, LoopType.Incremental);
        rewardDecoratorTweener.onComplete += delegate
        {
            StopAnimateRewardDecorator();
            AddRewardDecoratorToInventory(rewardDecorator);
        };
    }

    void StopAnimateRewardDecorator()
    {
        if(rewardDecoratorTweener != null)
        {
            // Kill stops the tween without firing its completion callback again.
            rewardDecoratorTweener.Kill();
        }
    }

    private void AddRewardDecoratorToInventory(Decorator decorator)
    {
    }
}
