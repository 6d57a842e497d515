/*
 * Renders the chest camera into a camera-facing sprite and toggles the present object and chest
 * camera. On disable, it moves the main camera to the box of the building the player came from.
 * Chest drives it: GivePresent calls Photos and then EnableChest, and ExitFromChest calls
 * DisableChest. EnableChest opens the present screen, except in the bank extra-power case, where
 * it shows an interstitial and ends the chest at once as if the ad was watched.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class ChestRender : Singleton<ChestRender>
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private Camera chestCamera;
    [SerializeField] private GameObject presentParticles;
    [SerializeField] private GameObject present;
    [SerializeField] private GameObject spawnPos;

    private RenderTexture photoTexture;

    public Camera ChestCamera => chestCamera;
    public GameObject SpawnPos => spawnPos;

    public RenderTexture PhotoTexture => photoTexture;

    protected override void Setup()
    {
        base.Setup();
    }

    public void Photos(int width, int height)
    {
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // The active RenderTexture is saved here and restored after reading, so later rendering
        // keeps its target.
        RenderTexture currentRT = RenderTexture.active;
        // Each call allocates a new RenderTexture; the camera's target is cleared again at the
        // end.
        chestCamera.targetTexture = new RenderTexture(width, height, 24,
            RenderTextureFormat.ARGB32);
        chestCamera.Render();
        // ReadPixels copies from RenderTexture.active, so the camera's target must be made active
        // first. Apply then uploads the pixels.
        RenderTexture.active = chestCamera.targetTexture;
        tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
        tex.Apply();
        RenderTexture.active = currentRT;

        // Each call adds a new sprite object at (-10, 0.5, -0.5), turned toward the
        // MainCamera-tagged object.
        var photoObject = new GameObject();
        var spriteRenderer = photoObject.AddComponent<SpriteRenderer>();
        spriteRenderer.transform.position = new Vector3(-10f, .5f, -.5f);
        spriteRenderer.transform.rotation = Quaternion.Euler(0, 0, 0);
        var rotateTowards = photoObject.AddComponent<RotateTowards>();
        rotateTowards.Target = GameObject.FindWithTag("MainCamera").transform;
        // The pivot sits at the left edge and mid-height. At the default 100 pixels per unit, a
        // 540 by 960 photo is 5.4 by 9.6 units.
        var sprite = Sprite.Create(tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.001f, 0.5f));
        spriteRenderer.sprite = sprite;
        chestCamera.targetTexture = null;
    }

    public void EnableChest()
    {
        present.SetActive(true);
        UIScreens.Instance.canvas.gameObject.SetActive(true);
        // Needs extra power, arrival from BankOfCoin and location index 0, all three together.
        if (PlayerData.Instance.CurrentPlayerData.HasExtraPower &&
            PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.BankOfCoin && PlayerData.Instance.CurrentPlayerData.CurrentIndexLocation == 0)
        {
            AdsController.Instance.ShowInterstitial("normal_show_ad");
            // The flag is cleared before the exit, so the next call goes to the present screen
            // unless it is set again.
            PlayerData.Instance.CurrentPlayerData.HasExtraPower = false;
            Chest.Instance.ExitFromChest(true);
        }
        else
            UIScreens.Instance.GoToScreen(TypeScreen.PRESENT_HUD);
    }

    /// <summary>
    /// Toggles only the present object; the chest camera and canvas are untouched.
    /// </summary>
    public void SetEnable(bool enable)
    {
        present.SetActive(enable);
    }

    /// <summary>
    /// Deactivates only the chest camera; the present object keeps its state.
    /// </summary>
    public void DisableChest()
    {
        chestCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity calls this when the component or object is disabled. Each building type maps to a
    /// fixed demoObjects index, for example Hotel to 11. Types not listed keep the Chest's own
    /// position.
    /// </summary>
    private void OnDisable()
    {
        var camera = GameObject.FindWithTag("MainCamera");
        var pos = Chest.Instance.transform.position;
        if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.Casino)
        {
            pos = HomePage.Instance.demoObjects[12].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.Hotel)
        {
            pos = HomePage.Instance.demoObjects[11].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.Mine)
        {
            pos = HomePage.Instance.demoObjects[7].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.BankOfCoin)
        {
            pos = HomePage.Instance.demoObjects[1].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.Farm)
        {
            pos = HomePage.Instance.demoObjects[5].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.FishingPond)
        {
            pos = HomePage.Instance.demoObjects[4].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.Forge)
        {
            pos = HomePage.Instance.demoObjects[6].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.MobileCells)
        {
            pos = HomePage.Instance.demoObjects[10].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.Oil)
        {
            pos = HomePage.Instance.demoObjects[2].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding ==
                 AchievementBuilding.BuildingType.SolarPower)
        {
            pos = HomePage.Instance.demoObjects[3].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.TownHall)
        {
            pos = HomePage.Instance.demoObjects[0].value.box.position;
        }
        else if (PlayerData.Instance.CurrentPlayerData.CameFromBuilding == AchievementBuilding.BuildingType.Zoo)
        {
            pos = HomePage.Instance.demoObjects[8].value.box.position;
        }

        camera.transform.position = pos;
        // The stack is reset only after the camera has moved.
        MatResources.Instance.ResetStack();
    }

    public GameObject Instatiable(GameObject objInPresent)
    {
        // Passing true keeps the clone's world pose while parenting it under presentParticles.
        return Object.Instantiate(objInPresent, presentParticles.transform, true);
    }
}
