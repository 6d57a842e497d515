/*
 * PlayLevels taps the start button and then plays a given number of levels through the game's
 * cycle. For each phase of the current level it calls Play, which acts the phase out according to
 * its data type and returns a line of text. Play's caller supplies the done predicate, and Hold
 * presses, waits on that predicate and releases. Finished levels are counted from debug lines that
 * begin with "result 2 -> ". The run passes when the level counter, the money and the exception
 * count all check out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityPackages.CodeBase.Patterns.EventAggregator;

public static partial class Jobs
{
    /// <summary>
    /// The player taps to start, and the game's cycle plays the levels: each phase of a level in
    /// turn, played like a player would, then the level's finish moves the player on to the next.
    /// </summary>
    public static bool PlayLevels(int count)
    {
        // Collects every phase number posted during the run, so they can be printed at the end.
        var posted = new List<int>();
        Action<object, GamePhaseEvent> onPhase = (sender, e) => posted.Add(e.GamePhase);
        // The handler is removed in the finally block, so it is dropped even when the loop returns
        // false early.
        EventAggregator.Subscribe(onPhase);
        try
        {
            // Baselines for the final checks on the level counter and the money.
            int first = PlayerData.Instance.level, money = PlayerData.Instance.money;
            Engine.Step();
            Pointer.Click(Inspector.Get<UnityEngine.UI.Button>(UnityEngine.Object.FindObjectOfType<ScreenStartSlice>(), "holdToStartButton").gameObject);
            Console.WriteLine($"tap to start: screen {UIScreens.Instance.CurrentScreen}");
            int played = 0;
            while (played < count)
            {
                // finished counts the rating lines logged so far, so that only the new ones are
                // read once this level ends.
                int level = PlayerData.Instance.level, finished = Debug.lines.Count(x => x.StartsWith("result 2 -> "));
                // The level is found by whichever level's stage list holds the phase the cycle is
                // running.
                LevelData data = GameResources.Instance.levels.Find(x => x.LevelStages.Contains(GameCycle.Instance.CurrentGamePhase));
                Console.WriteLine($"level {level + 1} \"{data.name}\"");
                for (int i = 0; i < data.LevelStages.Count; i++)
                {
                    GamePhase phase = data.LevelStages[i];
                    Console.WriteLine($"  phase {i + 1} started: {phase.GetType().Name}");
                    // A phase counts as done when the cycle changes phase or the level counter
                    // moves, so a phase that ends the level also stops the wait.
                    string result = Play(phase, () => GameCycle.Instance.CurrentGamePhase != phase || PlayerData.Instance.level != level);
                    Console.WriteLine($"  phase {i + 1} done: {result}");
                }
                // Waits up to 600 frames for the level counter to move; if it never does, the run
                // fails.
                if (!Engine.StepUntil(() => PlayerData.Instance.level != level, 600)) return false;
                // A level may finish at once after this one (a decoration without the Kek decorator):
                // the counter moves by one for each level's finish, each rated on its own.
                var stars = Debug.lines.Where(x => x.StartsWith("result 2 -> ")).Skip(finished).Select(x => x.Substring(12)).ToList();
                // Substring(12) drops the 12-character prefix; with two ratings, levels level+1
                // and level+2 are each printed.
                for (int i = 0; i < stars.Count; i++)
                    Console.WriteLine($"level {level + i + 1} finished: {stars[i]} stars, money {PlayerData.Instance.money.Value}, tea bank {PlayerData.Instance.teaBankMoney.Value}");
                // The counter must have moved by exactly the number of ratings: starting at 4 with
                // two ratings, it must now be 6.
                if (PlayerData.Instance.level != level + stars.Count) return false;
                played += stars.Count;
                Console.WriteLine($"next level {PlayerData.Instance.level + 1} started");
            }
            // Each level's win screen pays its reward a few seconds into the next level.
            int paid = PlayerData.Instance.money;
            // The wait's result is not checked here, but the return below needs the money to have
            // risen above paid.
            Engine.StepUntil(() => PlayerData.Instance.money != paid, 600);
            Console.WriteLine($"phases posted by the cycle: {string.Join(", ", posted)}; the win screens paid {PlayerData.Instance.money - money}, money {PlayerData.Instance.money.Value}");
            return PlayerData.Instance.level == first + played && PlayerData.Instance.money > paid && Engine.Exceptions.Count == 0;
        }
        finally
        {
            EventAggregator.Unsubscribe(onPhase);
        }
    }

    /// <summary>Plays a phase as the player would until it is done; returns its result.</summary>
    private static string Play(GamePhase phase, Func<bool> done)
    {
        // Two frames run before any input is given.
        Engine.Step(2);
        switch (phase)
        {
            case RollingPhaseData rolling:
                RollOrder order = rolling.RollOrder;
                LevelObject level = rolling.LevelObject;
                // The rolling's tutorial slows the time until a finger taps (RollMover.TutorialCoroutine).
                for (int i = 0; i < 600 && !PlayerData.Instance.tutorials.Value.isShowedRolling; i++)
                {
                    // Taps the screen centre, starting a touch on even frames and ending it on odd
                    // ones, for up to 600 frames or until the rolling tutorial is marked as shown.
                    Input.SetTouches(new Touch { position = new Vector2(Screen.width / 2f, Screen.height / 2f), phase = i % 2 == 0 ? TouchPhase.Began : TouchPhase.Ended });
                    Engine.Step();
                }
                // Then a finger held on the left steers the roll over every layer and off their end.
                var finger = new Touch { position = new Vector2(0f, Screen.height / 2f), phase = TouchPhase.Stationary };
                // The held touch is set again on every frame before done is checked.
                Engine.StepUntil(() => { Input.SetTouches(finger); return done(); }, 600);
                // An empty touch list lifts the finger.
                Input.SetTouches();
                return $"rolled {order.GetResult()} of the order, {level.GetResultStars()} stars";
            case CutPhaseData _:
                // The piece count is read from the slicing system on the last rolling dish after
                // CutTaps returns.
                return $"{CutTaps(done)} taps cut {GameManager.Instance.LastRollingDish.GetComponentInChildren<SlicingSystem>().Container.Count} pieces";
            case RubbingPhaseData _:
                RubbingDrag(UnityEngine.Object.FindObjectOfType<Grater>().CurrentFood, 10);
                var rubbing = UnityEngine.Object.FindObjectOfType<RubbingOrder>();
                Engine.StepUntil(done, 600);
                return $"{rubbing.GetResult()} pieces grated";
            case KettlePhaseData _:
                // The hold starts only once the bar reports progress, within 600 frames.
                var bar = Inspector.Get<PhaseProgressBar>(UnityEngine.Object.FindObjectOfType<KettlePhase>(), "phaseProgressBar");
                Engine.StepUntil(() => bar.IsProgress, 600);
                Hold(done, () => Input.SetMouse(Vector3.zero, true), () => Input.SetMouse(Vector3.zero, false));
                return $"kettle poured, bar {bar.FillAmount:0.00}";
            case NoodlesPhaseData _:
                int links = 0;
                // links keeps the largest chain seen during the hold; it reads 0 while there is no
                // NoodlePhysic.
                Hold(() => { links = Math.Max(links, UnityEngine.Object.FindObjectOfType<NoodlePhysic>()?.CountChain ?? 0); return done(); },
                    () => Input.SetMouseButton(Vector3.zero, 2, true), () => Input.SetMouseButton(Vector3.zero, 2, false));
                return $"{links} noodle links squeezed";
            case NigiriPhaseData _:
                // A tap once the nozzle is over the plate stops the rice.
                var nigiri = UnityEngine.Object.FindObjectOfType<NigiriPhase>();
                // Waits up to 300 frames for the extruder to reach z 0.7.
                Engine.StepUntil(() => nigiri.level.extruder.transform.position.z >= 0.7f, 300);
                // Because done is always true, this is a single tap: press, one frame, release,
                // one frame.
                Hold(() => true, () => Input.SetMouse(Vector3.zero, true), () => Input.SetMouse(Vector3.zero, false));
                Engine.StepUntil(done, 600);
                return $"rice on {nigiri.GetResult()}% of the plate";
            case WokSurvingStartPhaseData _:
            case SoupSurvingStartPhaseData _:
                // Once the wok is on the table, a swipe held on closes it.
                var transformer = TransactionService.Container.Resolve<WokTransformer>();
                // Waits up to 300 frames for the transformer to be enabled, or for the phase to
                // end first.
                Engine.StepUntil(() => transformer.enabled || done(), 300);
                var wok = TransactionService.Container.Resolve<Wok>();
                // The press starts at (100, 100) and is held at (300, 120) until done, a drag of
                // 200 right and 20 up.
                Input.SetMouse(new Vector3(100f, 100f, 0f), true);
                Engine.Step();
                Hold(done, () => Input.SetMouse(new Vector3(300f, 120f, 0f), true), () => Input.SetMouse(new Vector3(300f, 120f, 0f), false));
                return $"swiped: the wok closed over {wok.FoodsInWok.Count} food";
            case WokSurvingFinishPhaseData finish:
                // The first plate comes from the wok's Survivor and the other two from the order
                // data. Their child counts are read before the wait.
                var plates = new[] { finish.Wok.GetComponent<Survivor>().FirstPlateObject, Survivors.Instance.OrderPhaseData.SecondPlateObject, Survivors.Instance.OrderPhaseData.ThirdPlateObject };
                string served = string.Join(", ", plates.Select(x => x.transform.childCount));
                Engine.StepUntil(done, 600);
                return $"served: noodles on the plates {served}";
            case PlateSwitchPhaseData _:
                // A 90-frame press on the tap area comes before the next button is clicked.
                PlateSwitchPress(90);
                Pointer.Click(InputController.Instance.PlateSwitch.NextButton.gameObject);
                Engine.StepUntil(done, 600);
                return $"{GameStash.Plate.name} set on the table";
            case FishCleaningPhaseData _:
                string cleaned = FishTaps(done);
                Engine.StepUntil(done, 600);
                return cleaned;
            case FishSlicePhaseData _:
                string cut = FishDrags(UnityEngine.Object.FindObjectOfType<FishSlicePhase>());
                Engine.StepUntil(done, 600);
                return cut;
            case FishSliceSurvingPhaseData _:
                var plate = Inspector.Get<GameObject>(UnityEngine.Object.FindObjectOfType<FishSliceSurvingPhase>(), "plate");
                Engine.StepUntil(done, 600);
                return $"{plate.transform.childCount} slices served on the plate";
            case SprinklingPhaseData _:
                return Sprinkle(done);
            // A decoration phase without the Kek decorator in the inventory returns at once, with
            // no frames stepped.
            case DecorationPhaseData _ when !Database.Instance.GetInventoryItems<Inventory.Decorator>().Exists(x => x.ItemGuid == Inventory.Item.References.Kek.ItemGuid):
                return "no Kek decorator in the inventory: done at once";
        }
        // Every other phase, including decoration when the Kek is owned, just waits up to 600
        // frames.
        Engine.StepUntil(done, 600);
        return "done";
    }

    /// <summary>
    /// Release still runs when done never becomes true, because the result of StepUntil is ignored.
    /// </summary>
    private static void Hold(Func<bool> done, Action press, Action release)
    {
        press();
        Engine.Step();
        Engine.StepUntil(done, 600);
        release();
        Engine.Step();
    }
}
