// The scenes MainMenu and GameScene, built in code as the engine would load them: their objects,
// the serialized fields and the menu buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StarterAssets;
using TMPro;
using Unity.Entities;
using UnityEngine;

public static class Scenes
{
    // Mask models in mask order: 0 Fire, 1 Ice, 2 Water, 3 Air.
    private static readonly string[] maskModels = { "FireMask", "IceMask", "WaterMask", "AirMask" };

    /// <summary>
    /// Name of the last scene built; Status prints it first and adds the player line only for
    /// GameScene.
    /// </summary>
    public static string current;
    // Set when a scene is built, until its first frame has run.
    public static bool fresh;
    // The scene's top objects, to tell which are hidden or gone.
    public static readonly List<GameObject> named = new();
    // Each button and the script whose on{name}Pressed it calls.
    public static readonly Dictionary<GameObject, MonoBehaviour> buttons = new();
    public static SystemState controlSystem;

    /// <summary>
    /// Begin comes first: it empties the previous scene's named and buttons lists before Make fills
    /// them again.
    /// </summary>
    public static void BuildMainMenu()
    {
        Begin("MainMenu");
        GameObject menu = Make("MainMenu");
        MainMenu script = menu.AddComponent<MainMenu>();
        script.creditsPanel = Make("CreditsPanel", menu);
        // Button children of the menu object, all dispatched to MainMenu; their names are the
        // words after click.
        Buttons(script, menu, "Play", "Credits", "Quit");
    }

    public static void BuildGameScene()
    {
        Begin("GameScene");
        GameObject camera = Make("Main Camera");
        camera.AddComponent<SFXManager>().With("audioSource", camera.AddComponent<AudioSource>());

        // Solid gives the Collider that contacts need, and the tag is how Command finds the mover.
        GameObject player = Solid("Player");
        player.tag = "Player";
        player.AddComponent<Player>();
        player.AddComponent<StarterAssetsInputs>();
        Shooter shooter = player.AddComponent<Shooter>().With("shootSound", Clip("shoot"));
        // Indexed in mask order; Air, mask 3, has no shot.
        shooter.projectiles = new[] { Shot("FireShot", 0), Shot("IceShot", 1), Shot("WaterShot", 2) };
        MaskSwitch maskSwitch = player.AddComponent<MaskSwitch>();
        foreach (string model in maskModels)
        {
            // Field names are the model names with a lower-case first letter, so FireMask fills
            // fireMask.
            maskSwitch.With(char.ToLower(model[0]) + model.Substring(1), Make(model, player));
        }

        GameObject ui = Make("GameUI");
        GameUI gameUI = ui.AddComponent<GameUI>().With("player", player).With("playerCamera", camera);
        gameUI.pauseMenu = Make("PauseMenu", ui);
        gameUI.winMenu = Make("WinMenu", ui);
        foreach (string text in new[] { "appleCount", "pearCount", "crystalCount", "winAppleCount", "winPearCount", "winCrystalCount" })
        {
            // Names starting with win go under the win menu and show only while it is active.
            gameUI.With(text, Make(text, text.StartsWith("win") ? gameUI.winMenu : ui).AddComponent<TextMeshProUGUI>());
        }
        Buttons(gameUI, gameUI.pauseMenu, "Close", "Menu", "Quit");
        // Menu and Quit exist on both panels; Find takes the first active one, and either one
        // sends the same message to GameUI.
        Buttons(gameUI, gameUI.winMenu, "Retry", "Menu", "Quit");

        foreach (string item in new[] { "Crystal1", "Crystal2", "Apple1", "Apple2", "Pear1", "Treasure" })
        {
            // The type text loses a trailing 1 or 2 and is upper-cased, so Crystal2 gives CRYSTAL;
            // an enum field takes it by exact member name.
            Solid(item).AddComponent<Collectible>().With("type", item.TrimEnd('1', '2').ToUpper())
                .With("crystalSound", Clip("crystal")).With("treasureSound", Clip("treasure"));
        }

        for (int mask = 0; mask < maskModels.Length; mask++)
        {
            GameObject stand = Solid(maskModels[mask].Replace("Mask", "Stand"));
            Pickup pickup = stand.AddComponent<Pickup>().With("pickupSound", Clip("pickup"));
            // Each stand starts holding its own mask and owns a child copy of every mask model.
            pickup.currentMask = mask;
            pickup.masks = maskModels.Select(model => Make(model, stand)).ToArray();
        }

        Obstacle("Fire", 0);
        Obstacle("Ice", 1);
        Obstacle("Water", 2);
        Obstacle("Pit", -10);
        obstacle pond = Obstacle("Pond", 2);
        obstacle pondIce = Obstacle("PondIce", 1);
        // Both halves point at the same pair, so either can swap water and ice; PondIce starts
        // inactive, so Status lists it as hidden.
        foreach (obstacle part in new[] { pond, pondIce })
        {
            part.waterIceCombo = true;
            part.waterObject = pond.gameObject;
            part.iceObject = pondIce.gameObject;
        }
        pondIce.gameObject.SetActive(false);
        Solid("Wall");

        // The baked player entity of the scene.
        World world = new World();
        // Creates the Singleton entity, without which the control system reports idle.
        world.CreateSystem<FixedTickSystem>();
        controlSystem = world.CreateSystem<ThirdPersonPlayerFixedStepControlSystem>();
        world.EntityManager.CreateEntity(typeof(ThirdPersonPlayer), typeof(ThirdPersonPlayerInputs));
    }

    private static void Begin(string scene)
    {
        current = scene;
        fresh = true;
        named.Clear();
        buttons.Clear();
        controlSystem = null;
    }

    /// <summary>
    /// Only top objects go into named, so a hidden child is never reported.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        if (parent == null)
        {
            named.Add(made);
        }
        else
        {
            made.transform.parent = parent.transform;
        }
        return made;
    }

    // A top object with a collider, for contacts.
    private static GameObject Solid(string name)
    {
        GameObject solid = Make(name);
        solid.AddComponent<Collider>();
        return solid;
    }

    private static obstacle Obstacle(string name, int type)
    {
        obstacle hazard = Solid(name).AddComponent<obstacle>()
            .With("burningDeath", Clip("burning")).With("drowningDeath", Clip("drowning")).With("fallingDeath", Clip("falling"));
        hazard.obstacleType = type;
        return hazard;
    }

    private static GameObject Shot(string name, int type)
    {
        // Prefab takes the shot out of Engine.objects, so it never updates or shows; Instantiate
        // copies it with its field values into the scene.
        GameObject shot = Engine.Prefab(new GameObject(name));
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<Collider>();
        shot.AddComponent<Projectile>().type = type;
        return shot;
    }

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    private static void Buttons(MonoBehaviour script, GameObject panel, params string[] names)
    {
        foreach (string name in names)
        {
            // A button is a child of its panel, so Find reaches it only while the panel is active.
            buttons[Make(name, panel)] = script;
        }
    }

    // Fills a serialized field, private ones included, as the engine's serializer does.
    private static T With<T>(this T script, string field, object value)
    {
        // Looks the field up on the static type T, so private fields of a base class are not
        // found, and an unknown name leaves info null, which throws.
        FieldInfo info = typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info.SetValue(script, info.FieldType.IsEnum ? Enum.Parse(info.FieldType, (string)value) : value);
        return script;
    }
}
