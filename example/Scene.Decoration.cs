using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The decoration's scene parts: the camera over the table, the screen's touch area, the play
    /// field's edges, the tutorial hint with its sprites, and the mechanics' state.
    /// </summary>
    private static void PartDecoration()
    {
        Camera.main.transform.position = new Vector3(0f, 10f, 0f);
        Camera.main.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        new GameObject("TouchArea", typeof(RectTransform)).AddComponent<OnClickListener>();
        var boundaries = new GameObject("PlayerBoundaries").AddComponent<PlayerBoundaries>();
        Inspector.Set(boundaries, "edgeLeft", -8f);
        Inspector.Set(boundaries, "edgeRight", 8f);
        Inspector.Set(boundaries, "edgeBottom", -8f);
        Inspector.Set(boundaries, "edgeTop", 8f);
        Inspector.Set(boundaries, "mechanicZoneWidth", 8f);
        var tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
        var hint = new GameObject("Hint").AddComponent<SpriteRenderer>();
        hint.transform.SetParent(tutorial.transform, false);
        Inspector.Set(tutorial, "spriteRenderer", hint);
        var data = ScriptableObject.CreateInstance<TutorialData>();
        Inspector.Set(data, "sprites", new[] { new Sprite { name = "Drop" }, new Sprite { name = "ToMountThere" } });
        Resources.Register("TutorialData", data);
        new GameObject("MechanicStateBlockController").AddComponent<MechanicStateBlockController>();
    }
}
