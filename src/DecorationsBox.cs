/*
 * Shows decorators in the box, one per slot for the common items and one in a reward slot. Each
 * decorator is parented to its slot and keeps that slot as RotationTarget, so ReturnDecorator can
 * put it back. TryGetDecorator grants a decorator by calling the given action. Its item overload
 * finds the decorator built for an inventory item by its position in the list.
 */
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
    private List<Inventory.Decorator> commonDecorators;
    private Decorator rewardDecorator;
    private Inventory.Decorator inventoryRewardDecorator;
    private Tweener rewardDecoratorTweener;
    private bool isRewardWatched = false;

    /// <summary>
    /// Puts one decorator of each item in the slots, in order, in place of the ones shown before.
    /// </summary>
    public void SetDecorators(List<Inventory.Decorator> commonDecorators)
    {
        decorators?.ForEach(x => Destroy(x.gameObject));
        this.commonDecorators = commonDecorators;
        decorators = new List<Decorator>();
        // Items past the slot count stay in commonDecorators but get no decorator: with eight
        // items and six slots, six are built.
        for (int i = 0; i < commonDecorators.Count && i < decoratorsPositions.Length; i++)
            decorators.Add(CreateDecorator(commonDecorators[i], decoratorsPositions[i]));
    }

    public void SetRewardDecorator(Inventory.Decorator decorator)
    {
        if (rewardDecorator != null)
            Destroy(rewardDecorator.gameObject);
        inventoryRewardDecorator = decorator;
        rewardDecorator = CreateDecorator(decorator, rewardDecorationPosition);
    }

    private Decorator CreateDecorator(Inventory.Decorator item, Transform slot)
    {
        Decorator decorator = Instantiate(item.decoratorPrefab, slot).GetComponent<Decorator>();
        decorator.RotationTarget = slot;
        return decorator;
    }

    /// <summary>
    /// A decorator given back by the mover sits in its slot again.
    /// </summary>
    public void ReturnDecorator(Decorator decorator)
    {
        // worldPositionStays is false and the local position and rotation are zeroed, so the
        // decorator sits exactly on its slot wherever it was dragged.
        decorator.transform.SetParent(decorator.RotationTarget, false);
        decorator.transform.localPosition = Vector3.zero;
        decorator.transform.localRotation = Quaternion.identity;
        decorator.OnReturnDecorator();
    }

    /// <summary>
    /// Hands a decorator of this box over; the reward decorator only once its reward is watched.
    /// </summary>
    public void TryGetDecorator(Decorator decorator, Action<Decorator> AfterGettingAction)
    {
        // && binds tighter than ||. A decorator from the slots always passes, the reward one only
        // once its reward is watched, and for anything else the action is not called.
        if (decorators.Contains(decorator) || decorator == rewardDecorator && isRewardWatched)
            AfterGettingAction(decorator);
    }

    public void TryGetDecorator(Inventory.Decorator decorator, Action<Decorator> AfterGettingAction)
    {
        // The indexes line up because SetDecorators builds decorators in the order of
        // commonDecorators. An item not in the list does nothing.
        int index = commonDecorators.IndexOf(decorator);
        if (index >= 0)
            TryGetDecorator(decorators[index], AfterGettingAction);
    }

    void StartAnimateRewardDecorator()
    {
        rewardDecoratorTweener = rewardDecorator.transform.DOLocalRotateQuaternion(Quaternion.Euler(90f, 0f, 65), 0.25f);
        // Six incremental loops of 0.25 s each apply the rotation again on every loop. The spin
        // lasts 1.5 s before the completion handler kills the tween and passes the decorator on.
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
            rewardDecoratorTweener.Kill();
        }
    }

    private void AddRewardDecoratorToInventory(Decorator decorator)
    {
    }
}
