/*
 * Builds the race level in a fixed order: the canvas and MAIN with its GUI elements, then the
 * control chooser, the message prefabs, the track's triggers, one shared route, the start point
 * and the cars. GameController's fields and PositionSystem come last. Scripts added here get Awake
 * only at the host's next step, so every field set in the constructor is already in place when
 * they first run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects a race level holds, fields set as the inspector would: MAIN with GameController,
/// GUIController and PlayerMoney and its GUI, the track with its checkpoints and finish line (the
/// finish at z = 0, checkpoint i at z = 10 (i + 1)), PositionSystem, the player's cars and rivals.
/// The example plays a race in it; the tests build it too.
/// </summary>
public sealed class RaceScene
{
    public readonly GameObject main;
    public readonly GameController game;
    public readonly GUIController gui;
    public readonly ToggleControls controls;
    public readonly Transform startPoint;
    public readonly Transform[] checkpoints;
    public readonly Transform finish;
    public readonly GameObject[] cars;
    public readonly GameObject[] rivals;

    public RaceScene(int laps = 2, int checkpointCount = 2, int carCount = 2, int rivalCount = 1)
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        main = new GameObject("MAIN", typeof(GUIController), typeof(GameController), typeof(PlayerMoney));
        main.tag = "MAIN";
        gui = main.GetComponent<GUIController>();
        gui.canvas = canvas;
        // Lap, Pos, PlayerPos and SelectControl start shown; every other panel starts hidden.
        gui.lap = Ui("Lap", canvas, true);
        gui.pos = Ui("Pos", canvas, true);
        gui.playerPos = Ui("PlayerPos", canvas, true);
        gui.controlGUI1 = Ui("ControlGUI1", canvas, false);
        gui.controlGUI2 = Ui("ControlGUI2", canvas, false);
        gui.controlGUI3 = Ui("ControlGUI3", canvas, false);
        gui.selectControl = Ui("SelectControl", canvas, true);
        gui.wrongWay = Ui("WrongWay", canvas, false);
        gui.newCarOpened = Ui("NewCarOpened", canvas, false);
        gui.playerLoseGUI = Ui("PlayerLoseGUI", canvas, false);
        gui.playerWinGUI = Ui("PlayerWinGUI", canvas, false);
        gui.pauseGUI = Ui("PauseGUI", canvas, false);
        GameObject chooser = new GameObject("ToggleControls", typeof(ToggleControls));
        // Parenting under SelectControl means that hiding that panel also hides the chooser and
        // its toggles.
        chooser.transform.SetParent(gui.selectControl.transform, false);
        controls = chooser.GetComponent<ToggleControls>();
        controls.toggleGSensor = Toggle("ToggleGSensor", chooser);
        controls.toggleArrows = Toggle("ToggleArrows", chooser);
        controls.toggleWheel = Toggle("ToggleWheel", chooser);
        // The message objects are marked as prefabs, so they stay out of the scene, survive a
        // level load and serve only as templates for Instantiate.
        gui.floatingMessages = Message<FloatingMessages>("FloatingMessage");
        gui.expandingMessages = Message<ExpandingMessages>("ExpandingMessage");

        GameObject track = new GameObject("Track", typeof(LapSystem));
        checkpoints = new Transform[checkpointCount];
        for (int i = 0; i < checkpointCount; i++)
            checkpoints[i] = Trigger("Checkpoint" + i, track, CheckpointType.Checkpoint, 10f * (i + 1));
        finish = Trigger("FinishLine", track, CheckpointType.FinishLine, 0f);

        // Each car passes every checkpoint once a lap, so its list holds them once per lap.
        Transform[] route = new Transform[checkpointCount * laps];
        // With 2 checkpoints and 2 laps, i runs from 0 to 3 and i % 2 gives the route Checkpoint0,
        // Checkpoint1, Checkpoint0, Checkpoint1.
        for (int i = 0; i < route.Length; i++) route[i] = checkpoints[i % checkpointCount];

        startPoint = new GameObject("StartPoint").transform;
        startPoint.position = new Vector3(0f, 0f, -1f);
        cars = new GameObject[carCount];
        for (int i = 0; i < carCount; i++)
            cars[i] = Car("PlayerCar" + i, "Player", "CarCollider", route);
        rivals = new GameObject[rivalCount];
        for (int i = 0; i < rivalCount; i++)
        {
            rivals[i] = Car("Rival" + i, "Untagged", "CarColliderAI", route);
            rivals[i].AddComponent<SmartAICar2_3>();
            // Rivals stand to the side and behind: rival 0 at x = 2 and rival 1 at x = 4, both at
            // z = -2.
            rivals[i].transform.position = new Vector3(2f * (i + 1), 0f, -2f);
        }

        // GameController's fields are set only after the cars and rivals exist, because it is
        // handed those arrays.
        game = main.GetComponent<GameController>();
        game.nextLevelName = "level2";
        game.startPoint = startPoint;
        game.lapsCount = laps;
        game.cars = cars;
        game.rivals = rivals;
        new GameObject("PositionSystem", typeof(PositionSystem));
    }

    /// <summary>The collider that the car's CarPosition and the checkpoints see.</summary>
    public static GameObject ColliderOf(GameObject car)
    {
        // Returns the first child. For a car built by Car, that is its only child, the collider.
        // An object with no children gives null.
        foreach (Transform child in car.transform) return child.gameObject;
        return null;
    }

    static GameObject Ui(string name, GameObject canvas, bool active)
    {
        GameObject g = new GameObject(name, typeof(RectTransform), typeof(Text));
        g.transform.SetParent(canvas.transform, false);
        g.SetActive(active);
        return g;
    }

    static GameObject Toggle(string name, GameObject chooser)
    {
        GameObject g = new GameObject(name, typeof(RectTransform), typeof(Toggle));
        g.transform.SetParent(chooser.transform, false);
        return g;
    }

    static GameObject Message<T>(string name) where T : Component
    {
        GameObject prefab = new GameObject(name, typeof(RectTransform), typeof(Text), typeof(T));
        Host.HoldPrefab(prefab);
        return prefab;
    }

    static Transform Trigger(string name, GameObject track, CheckpointType type, float z)
    {
        // Each trigger has a Collider for contacts and a Checkpoint of the given type.
        GameObject g = new GameObject(name, typeof(Collider), typeof(Checkpoint));
        g.GetComponent<Checkpoint>().checkpointType = type;
        g.transform.SetParent(track.transform, false);
        // The world position is set after parenting, so the z given is where the trigger ends up.
        g.transform.position = new Vector3(0f, 0f, z);
        return g.transform;
    }

    static GameObject Car(string name, string tag, string colliderTag, Transform[] route)
    {
        GameObject car = new GameObject(name, typeof(Rigidbody), typeof(CarPosition));
        car.tag = tag;
        // Every car's CarPosition gets the same route array object, not a copy of it.
        car.GetComponent<CarPosition>().checkpoints = route;
        GameObject collider = new GameObject(name + "Collider", typeof(Collider));
        // The collider child carries the collider tag, not the car; ColliderOf finds it as the
        // car's first child.
        collider.tag = colliderTag;
        collider.transform.SetParent(car.transform, false);
        return car;
    }
}
