/*
 * Builds the two scenes' objects in code. Register hands Engine each scene name with its build
 * index and builder, and Engine.LoadScene runs the builder and then wakes the new objects. Each
 * builder creates objects through Make, wires the references between the game's components by
 * hand, and leaves the remaining empty reference fields to Fill, which gives them placeholder
 * objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the part of the engine that scene files do: builds AllScenes and the level scene in code,
/// with the references the editor would hold. Scene indexes are those of the build settings.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Used both to register the level builder and as the scene name the loading screen is given,
    /// so a load started there reaches BuildLevel.
    /// </summary>
    public const string Level = "Level";

    /// <summary>
    /// Maps level 1 to 10 to the word in LevelLockManager's field names: "OnStarsLevel" +
    /// numbers[0] gives "OnStarsLevelOne".
    /// </summary>
    static readonly string[] numbers = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };

    public static void Register()
    {
        Engine.AddScene("AllScenes", 0, BuildAllScenes);
        // While this scene is loaded, Application.loadedLevel reports 4.
        Engine.AddScene(Level, 4, BuildLevel);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // A null parent makes a root object. LoadScene destroys root objects directly, and
        // children go with their parent.
        go.transform.SetParent(parent?.transform);
        // Set last. An inactive object's behaviours are not found by Settle, so they do not wake
        // until the object is shown.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Gives each public reference field still empty a new object named after the field, as
    /// references that need no particular object.
    /// </summary>
    static T Fill<T>(T c) where T : Component
    {
        // Reads the fields of T, so the component's static type at the call decides which fields
        // are filled.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType;
            // A reference that is set and not destroyed is kept, so references wired by hand
            // before Fill survive it.
            if (field.GetValue(c) is Object o && o)
            {
                continue;
            }
            // Fields of any other type, such as numbers, strings and arrays, are left as they are;
            // arrays stay null unless set by hand.
            if (type == typeof(GameObject))
            {
                field.SetValue(c, Make(field.Name));
            }
            else if (type == typeof(AudioClip))
            {
                field.SetValue(c, new AudioClip { name = field.Name });
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // AddComponent is generic, so the field's type reaches it through
                // MakeGenericMethod. A Text field, for example, gets a new object named after the
                // field carrying a Text.
                field.SetValue(c, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Make(field.Name), null));
            }
        }
        return c;
    }

    static void BuildAllScenes()
    {
        var manager = Make("GameSceneManager").AddComponent<GameSceneManager>();
        manager.StartMenuScene = Make("StartMenu");
        // Only the start menu is active, so the other panels' behaviours stay asleep until they
        // are shown.
        manager.ShopScene = Make("Shop", active: false);
        manager.levelSelectionScene = Make("LevelSelection", active: false);
        manager.loadingScene = Make("Loading", active: false);

        var mainMenu = manager.StartMenuScene.AddComponent<MainMenuManager>();
        // A child of StartMenu, so it is hidden whenever the start menu is.
        mainMenu.nameField = Make("NameField", manager.StartMenuScene).AddComponent<InputField>();

        var levelLock = manager.levelSelectionScene.AddComponent<LevelLockManager>();
        for (int level = 1; level <= 10; level++)
        {
            // Three hidden stars per level, named for example Level2Star1 to Level2Star3.
            // Reflection is used because each level has its own field name.
            var stars = Enumerable.Range(1, 3).Select(i => Make("Level" + level + "Star" + i, manager.levelSelectionScene, false)).ToArray();
            typeof(LevelLockManager).GetField("OnStarsLevel" + numbers[level - 1]).SetValue(levelLock, stars);
        }
        // Range(2, 9) gives levels 2 to 10, so buttons[0] belongs to level 2 and level 1 has no
        // button. The Text and Lock children are empty objects.
        levelLock.buttons = Enumerable.Range(2, 9).Select(level =>
        {
            var button = Make("Level" + level + "Button", manager.levelSelectionScene);
            button.AddComponent<Button>();
            Make("Level" + level + "Text", button);
            Make("Level" + level + "Lock", button);
            return button;
        }).ToArray();
        // These share the manager's panel objects rather than copies.
        levelLock.loadingScene = manager.loadingScene;
        levelLock.levelSelectionScene = manager.levelSelectionScene;

        var music = Make("Music");
        music.AddComponent<MusicManager>();
        music.AddComponent<AudioSource>();

        var loading = manager.loadingScene.AddComponent<LoadingManager>();
        loading.loadingText = Make("LoadingText", manager.loadingScene).AddComponent<Text>();
        loading.loadingSlider = Make("LoadingSlider", manager.loadingScene).AddComponent<Slider>();
        loading.LevelName = Level;
        loading.Music = music;

        // The tag is what Camera.main looks up.
        var mainCamera = Make("MainCamera", tag: "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraDragMove>();
        // The Level builder makes its own AdManager as well.
        Make("AdManager").AddComponent<AdManagero>();
    }

    static void BuildLevel()
    {
        var player = Make("Player", tag: "Player");
        player.AddComponent<GetPlayer>();
        player.AddComponent<Rigidbody>();
        // The Collider lets "trigger X Player" pass a non-null Collider.
        player.AddComponent<Collider>();
        foreach (var name in new[] { "Enemy1", "Enemy2" })
        {
            Make(name).AddComponent<EnemyShoot>().getPlayer = player.transform;
        }

        var game = Make("GameManager").AddComponent<GameManager>();
        // Made with new rather than on an object, so it is not in Engine.Objects. Index i gets 60
        // + 10i seconds: 0 gives 60 and 9 gives 150, which TimeManager reads through
        // PlayerPositionManager.currentLevel.
        game.mCymeVo = new CymeVoStudio
        {
            name = "CymeVoStudio",
            levelTimes = Enumerable.Range(0, 10).Select(i => 60 + 10 * i).ToArray(),
            levelObjectives = Enumerable.Range(0, 10).Select(i => "Level " + (i + 1) + ": reach the destination in " + (60 + 10 * i) + " seconds").ToArray(),
        };
        game.onStars = Enumerable.Range(1, 3).Select(i => Make("Star" + i)).ToArray();
        // Fill gives TimeManager's public timerText a Text on an object named timerText; private
        // fields are not touched.
        game.mTimeManager = Fill(Make("TimeManager").AddComponent<TimeManager>());
        game.mPlayerPosManager = game.gameObject.AddComponent<PlayerPositionManager>();
        // Fill creates healthBar, which then starts at 100.
        Fill(game).healthBar.value = 100;

        var robot = Make("Robot");
        var robotParent = Make("RobotParentReff", robot);
        // Under RobotParentReff and hidden, so the vehicle and everything under it stay inactive
        // until it is shown.
        var vehicle = Make("Vehical", robotParent, false);
        var play = Make("GamePlayController").AddComponent<GamePlayController>();
        play.Robot = robot;
        play.RobotParentReff = robotParent;
        play.Vehical = vehicle;
        play.VehicalParentReff = Make("VehicalParentReff", vehicle);
        play.RobotToVehical = Make("RobotToVehical", robotParent, false);
        play.VehicalToRobot = Make("VehicalToRobot", robotParent, false);
        play.CarCamera = Make("CarCamera", active: false);
        play.VehicalsControls = Make("VehicalsControls", active: false);
        play.carPwr = Make("carPwr", active: false);
        play.Guns = new[] { Make("Gun1", robot), Make("Gun2", robot) };
        // World positions set after parenting; with Robot at the origin they equal the local
        // offsets, and the guns then move with the robot.
        play.Guns[0].transform.position = new Vector3(1, 1, 0);
        play.Guns[1].transform.position = new Vector3(-1, 1, 0);
        // A root, active object; Instantiate copies its components except the Transform.
        play.BulletPrefabs = Make("Bullet");
        play.BulletPrefabs.AddComponent<Rigidbody>();
        play.mobROboUI = Make("MobileUI", tag: "mobile");
        // Runs after the hand wiring, so only the still-empty references get placeholders.
        Fill(play);

        var destination = Make("Destination").AddComponent<DestinationManager>();
        // Matches the tag given to Player above.
        destination.Tag = "Player";
        destination.carCamra = play.CarCamera;
        Fill(destination);

        Fill(Make("CameraController").AddComponent<CameraController>());
        // These are found by tag only and carry no Camera component.
        Make("LeftCamera", tag: "Camera1");
        Make("RightCamera", tag: "Camera2");
        Make("FrontCamera", tag: "Camera3");

        Make("Body").AddComponent<CymeVoeSuspension>().wheel = Make("Wheel");
        Make("AdManager").AddComponent<AdManagero>();
    }
}
