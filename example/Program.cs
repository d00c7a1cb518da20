/*
 * Builds one demo scene in code and plays frames through Host. It then makes the calls and sends
 * the engine messages the game would get from the player and the platform. Build clears the scene
 * and creates each object already active, so AddComponent runs Awake and OnEnable at once. It
 * fills private serialized fields by name through Set. Main plays frames before each batch of
 * calls, so Start methods, updates and coroutines get to run.
 */
using System;
using System.Linq;
using AI;
using Advertise;
using Analytics;
using Animations.BlendShapes;
using GameItems;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: one scene holding the game's components with their fields set as in the
/// inspector, frames played, and the host's own events delivered.
/// </summary>
public static class DemoScene
{
    /// <summary>
    /// Set by Build so that Main can reach these objects after the scene is made.
    /// </summary>
    public static GameObject ads, adButton, player, camera, mark, inventoryTab, banner, crossHair, bow, animal, animalHead, animalLeg, trap, arrow, lens;

    public static void Build()
    {
        // Destroys any earlier scene and resets Time.time and frameCount to zero, so a second
        // Build does not leave two of each singleton.
        Host.Clear();
        SceneManager.LoadScene("game");
        SceneManager.LoadScene("loadingScene", LoadSceneMode.Additive);

        ads = new GameObject("Advertise");
        ads.AddComponent<AdvertiseService>();
        adButton = new GameObject("RewardButton");
        // Each Set writes a field by name, private ones too, and returns the same component, so
        // the calls chain. A name the type lacks throws MissingFieldException.
        adButton.AddComponent<AdButton>().Set("_checkRewardAvailability", true).Set("_button", adButton.AddComponent<Button>()).Set("_placementID", "rewardedVideo");
        new GameObject("Verify").AddComponent<Verify>();

        player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<PlayerStats>();
        player.AddComponent<InteractionController>();
        player.AddComponent<PlayerAnimator>().charMain.anim = player.AddComponent<Animator>();
        camera = new GameObject("FPCamera");
        // Parenting keeps the camera's world position, so the local offset is set afterwards: 1.6
        // above the player's origin.
        camera.transform.parent = player.transform;
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);

        var game = new GameObject("GameManager");
        game.AddComponent<Wallet>();
        game.AddComponent<SaveController>();
        game.AddComponent<SettingsController>().FPCamera = camera.AddComponent<Camera>();
        CraftManager craft = game.AddComponent<CraftManager>();
        // The recipe makes 5 of item 22 from 2 of item 1 and 1 of item 2. It takes 30 seconds of
        // Update time once StartCraft runs, which is 1500 frames at Play's step.
        craft.recipeItem = new ItemCount { id = (int)AllItems.MakeshiftWoodenArrows, count = 5 };
        craft.recipeIngredients = new[] { new ItemCount { id = 1, count = 2 }, new ItemCount { id = 2, count = 1 } };
        craft.craftTime = 30;

        var canvas = new GameObject("Canvas");
        canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        // Components added later to an inactive panel get no Awake or OnEnable, so the banner,
        // inventory tab and bag mark stay hidden until something activates them.
        banner = Panel("Banner", canvas, false);
        canvas.AddComponent<SimpleBanner>().Set("banner", banner);
        inventoryTab = Panel("InventoryTab", canvas, false);
        canvas.AddComponent<InterfaceController>().Set("inventoryTab", inventoryTab);
        mark = Panel("BagMark", canvas, false);
        canvas.AddComponent<BagView>().Set("mark", mark);
        canvas.AddComponent<Interface_TargetInfo>().Set("nameText", Panel("TargetName", canvas, true).AddComponent<Text>()).Set("healthText", Panel("TargetHealth", canvas, true).AddComponent<Text>());
        crossHair = Panel("CrossHair", canvas, true);
        Image image = crossHair.AddComponent<Image>();
        image.color = new Color(1, 1, 1);
        crossHair.AddComponent<CrossHairIndicator>().Set("image", image).Set("root", crossHair.transform)
            .Set("def", image.color).Set("canAim", new Color(1, 1, 0)).Set("canAttack", new Color(1, 0, 0));

        bow = new GameObject("Bow");
        bow.transform.parent = player.transform;
        bow.AddComponent<BowBlendShapeDrive>().Set("_skinnedMesh", bow.AddComponent<SkinnedMeshRenderer>());

        animal = new GameObject("Wolf");
        animal.transform.position = new Vector3(0, 0, 20);
        animal.AddComponent<SmartAI>();
        animalHead = Part("Head", animal, new Vector3(0, 1.5f, 0.5f));
        animalLeg = Part("Leg", animal, new Vector3(0, 0.5f, 0));
        // Head hits get multiply 2 and leg hits 0.5. Set returns the DamageAplier itself, so
        // objectType is set on that component.
        animal.AddComponent<DamageAplier>().Set("damageColliders", new[]
        {
            new DamageGetter(HumanoidParts.Head) { colliders = new Collider[] { animalHead.GetComponent<Collider>() }, multiply = 2 },
            new DamageGetter(HumanoidParts.Legs) { colliders = new Collider[] { animalLeg.GetComponent<Collider>() }, multiply = 0.5f }
        }).objectType = EnvironmentObjectType.Animal;

        trap = new GameObject("Trap");
        trap.transform.position = new Vector3(5, 0, 5);
        trap.AddComponent<BoxCollider>().isTrigger = true;
        trap.AddComponent<Trap>().Set("damage", 12.5f);

        new GameObject("Pool").AddComponent<SmartPool>();
        arrow = new GameObject("Arrow");
        arrow.transform.position = new Vector3(0, 1.5f, 1);
        arrow.transform.rotation = Quaternion.Euler(90, 0, 0);
        arrow.AddComponent<ArrowScript>().Set("trailRenderer", arrow.AddComponent<TrailRenderer>()).Set("selfTrans", arrow.transform);

        lens = new GameObject("WetLens");
        lens.transform.parent = camera.transform;
        AquaLens aqua = lens.AddComponent<AquaLens>();
        Renderer render = lens.AddComponent<Renderer>();
        render.enabled = false;
        aqua.Set("airLensMaterial", new Material { name = "AirLens" }).Set("_render", render);
        aqua.sprayFrames = Textures("spray", 10);
        aqua.sprayFramesCutout = Textures("sprayCutout", 10);

        new GameObject("Analytics").AddComponent<SendAnalyticsEvent>().Set("category", "Game").Set("action", "SceneStarted").Set("label", "demo");
        new GameObject("ClearKeys").AddComponent<ClearKeys>();
        new GameObject("UnloadAtStart").AddComponent<UnloadAtStart>();
    }

    /// <summary>
    /// Plays frames of 0.02 seconds until seconds is reached. Play(1) gives 50 frames, or 51 if the
    /// float sum of t stays just under 1.
    /// </summary>
    public static void Play(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f) Host.Frame(0.02f);
    }

    /// <summary>
    /// The active state is set while the panel holds only its Transform, so an inactive panel's
    /// later components are not woken until it is activated.
    /// </summary>
    private static GameObject Panel(string name, GameObject parent, bool active)
    {
        var panel = new GameObject(name);
        panel.transform.parent = parent.transform;
        panel.SetActive(active);
        return panel;
    }

    private static GameObject Part(string name, GameObject parent, Vector3 localPosition)
    {
        var part = new GameObject(name);
        part.transform.parent = parent.transform;
        part.transform.localPosition = localPosition;
        part.AddComponent<BoxCollider>();
        return part;
    }

    /// <summary>Blank placeholders for the spray art.</summary>
    private static Texture2D[] Textures(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Texture2D { name = name + i }).ToArray();
    }
}

public static class Program
{
    public static void Main()
    {
        DemoScene.Build();
        // The first frame runs every Start, so Verify reads the balance JSON before GetItemData
        // below looks up item 22.
        DemoScene.Play(1);

        InteractionController.instance.Pickup(BalanceManager.GetItemData(AllItems.MakeshiftWoodenArrows));
        // IsInventoryTab is true for this panel, because Build set the same object into
        // InterfaceController.
        InterfaceController.Instance.SetActiveInterfacePanel(DemoScene.inventoryTab);
        DemoScene.arrow.GetComponent<ArrowScript>().LaunchTo(DemoScene.animal.GetComponent<DamageAplier>(), 5);
        // Calls StartDrying on each of the lens's components that has a parameterless method by
        // that name, private or not. Components without one are passed over.
        DemoScene.lens.SendMessage("StartDrying");
        DemoScene.Play(3);

        // The host's own events: a click on the rewarded ad button, the app to the background and
        // back, and a collider entering the trap.
        DemoScene.adButton.GetComponent<AdButton>().ShowRewarded((int)RewardType.ADD_GOLD);
        // Only a method of that name with exactly one parameter matches the single argument sent.
        DemoScene.ads.SendMessage("OnApplicationPause", true);
        DemoScene.ads.SendMessage("OnApplicationPause", false);
        DemoScene.trap.SendMessage("OnTriggerEnter", DemoScene.animalLeg.GetComponent<Collider>());
        DemoScene.Play(1);

        IListener listener = new GoogleAnalyticsListener();
        // Time.time counts from the reset in Build, so after five seconds of Play here it is about
        // 5.0.
        listener.TrackTime("Game", "Session", TimeSpan.FromSeconds(Time.time), "demo");
        // Percents is current over max times 100, so a wolf at 75 of 100 health prints 75.
        Debug.Log("Gold: " + PlayerPrefs.GetInt(Wallet.GOLD_KEY) + ", wolf health: " + DemoScene.animal.GetComponent<DamageAplier>().Health.Percents + "%");
    }
}
