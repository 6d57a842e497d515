using System;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Jobs
{
    /// <summary>
    /// Grating, as the level runs its step: a food goes from the box onto the grater, the finger
    /// rubs it to and fro until it is worn away, the pieces drop and the phase completes.
    /// </summary>
    public static bool Rubbing()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        bool completed = false;
        var data = RubbingParts.Data();
        data.Completed = () => completed = true;
        data.Prepare(null);
        data.Execute();
        var grater = UnityEngine.Object.FindObjectOfType<Grater>();
        Console.WriteLine($"{grater.CurrentFood.name} taken from the box onto the grater");
        int strokes = RubbingDrag(grater.CurrentFood, 10);
        var phase = UnityEngine.Object.FindObjectOfType<RubbingPhase>();
        Console.WriteLine($"rubbed away in {strokes} strokes: {grater.CurrentFood.PieceCount} pieces grated");
        Engine.StepUntil(() => completed, 600);
        int result = phase.GetComponent<RubbingOrder>().GetResult();
        Console.WriteLine($"pieces dropped (RubbingOrder): {result}; {(completed ? "rubbing phase completed" : "rubbing phase did not complete")}");
        return completed && result > 0 && result == grater.CurrentFood.PieceCount;
    }

    /// <summary>Rubs the food to and fro on the grater, a stroke at a time, until it is cut or the strokes run out; returns the strokes made.</summary>
    public static int RubbingDrag(Rubbing.Food food, int maxStrokes)
    {
        var area = UnityEngine.Object.FindObjectOfType<CutterController>();
        Vector2 Screen(float x) => Camera.main.WorldToScreenPoint(new Vector3(x, 0.5f, 0f));
        Pointer.Down(area.gameObject, Screen(0f));
        int strokes = 0;
        while (!food.IsCutted && strokes < maxStrokes)
        {
            strokes++;
            for (int i = 0; i <= 20; i++)
            {
                Pointer.Drag(Screen(2f * Mathf.Sin(i / 20f * Mathf.PI * 2f)));
                Engine.Step();
            }
        }
        Pointer.Up(Screen(0f));
        return strokes;
    }
}
