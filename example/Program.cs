//The engine's part and no more: builds the scene that is loaded, runs the frames and touches the screen.
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

// Names a LevelN scene from the first argument, or Main when there is none.
Program.Load(args.Length > 0 ? "Level" + args[0] : "Main");
void PrintSetUp() => Debug.Log($"Level {GameManager.Instance.gameUi.hudUi.level}: {Program.Bots.Length} bots. {GameManager.Instance.gameUi.tutorialUi.text}");
PrintSetUp();
HudUi hud = GameManager.Instance.gameUi.hudUi;
LevelCompleteUi done = GameManager.Instance.gameUi.levelCompleteUi;
// Ends once the results panel is active, or after 5999 frames, about 120 s of game time.
for (int frame = 1; !done.gameObject.activeSelf && frame < 6000; frame++) {
    //The player holds, and lets go while the obstacle just ahead swings
    Program.Frame(!Object.FindObjectsOfType<Obstacle>().Any(o => o.Swinging && o.transform.position.x - Program.Player.transform.position.x is > 0 and < 8));
    if (frame % 50 == 0)
        Debug.Log($"speed {hud.speed:0.0}, progress {hud.progressT:0%}, paint {hud.paintScore}, bots {string.Join(" ", hud.bots.Where(b => b.shown).Select(b => b.dead ? "out" : $"{b.progress:0%}"))}");
}
Debug.Log($"{string.Join("\n", done.rows.Where(row => row != null))}\nPosition {done.position}, paint {hud.paintScore}, score {done.score}");
// Continue only sets the pending scene; the Frame below builds Main before the set-up is printed
// again.
done.OnContinuePressed();
Program.Frame(false);
PrintSetUp();

public partial class Program {
    static bool held;

    public static Avatar Player => Object.FindObjectsOfType<Avatar>().First(a => a.isPlayer);
    public static Bot[] Bots => Object.FindObjectsOfType<Bot>();

    public static void Load(string scene) {
        SceneManager.LoadScene(scene);
        // The first frame builds the named scene; a LoadScene called during that scene's Awake or
        // Start is built by the second frame.
        Frame(false);
        Frame(false);
    }

    public static void Frame(bool hold) {
        (Input.down, Input.up, held) = (hold && !held, held && !hold, hold);
        // Scene swaps happen before any Update; statics such as GameManager's level progress
        // survive the clear.
        if (SceneManager.pending is string scene) {
            SceneManager.pending = null;
            Send("OnDestroy");
            GameObject.All.Clear();
            Build(scene);
            // Every object gets Awake before any gets Start, and objects created in Awake also get
            // Start, since Send copies the list for each message.
            Send("Awake", "Start");
        }
        Send("Update", "FixedUpdate");
        Physics.Simulate();
        Send("LateUpdate");
        // deltaTime stays 0 until the end of the first frame ever run, so code in that frame sees
        // 0; after that each frame adds 0.02 s.
        Time.time += Time.deltaTime = .02f;
    }

    static void Send(params string[] messages) {
        foreach (string message in messages)
            foreach (GameObject g in GameObject.All.ToArray())
                if (g.activeSelf) g.SendMessage(message);
    }

    /// <summary>
    /// With the default depth of 40, a box on z 0 reaches |z| 20 and spans lanes 0 to 19; a width
    /// of 0 adds no collider.
    /// </summary>
    static T New<T>(float x = 0, float y = 0, float z = 0, float width = 0, float height = 1, float depth = 40) where T : Component, new() {
        T component = new GameObject().AddComponent<T>();
        component.transform.position = new(x, y, z);
        if (width > 0) component.gameObject.AddComponent<Collider>().size = new(width, height, depth);
        return component;
    }

    /// <summary>
    /// Reaches private fields of the object's own class; an unknown name makes GetField return
    /// null, and SetValue then fails.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void Build(string scene) {
        LevelManager level = New<LevelManager>();
        if (scene != "Main") {
            level.LevelNumber = int.Parse(scene[5..]);
            return;
        }
        GameUi ui = New<GameUi>();
        New<GameManager>().gameUi = ui;
        (ui.hudUi, ui.tutorialUi, ui.levelCompleteUi, ui.mainMenuUi, ui.skinColorUi) = (New<HudUi>(), New<TutorialUi>(), New<LevelCompleteUi>(), New<MainMenuUi>(), New<SkinColorUi>());
        New<SkinColorManager>();
        level.cam = New<GameCamera>(-6, 4);
        Avatar[] avatars = Enumerable.Range(0, 20).Select(lane => New<Avatar>(0, 0, lane, 1, 1, 1)).ToArray();
        avatars[0].isPlayer = true;
        FinishLineTrigger finish = New<FinishLineTrigger>(100, 0, 0, 1, 4);
        finish.GetComponent<Collider>().isTrigger = true;
        Set(finish, "pillowMeters", Enumerable.Range(1, 5).Select(m => {
            // Segment m is 3 wide and centred at x 99 + 3m, so the five segments tile x 100.5 to
            // 115.5; m = 2 spans 103.5 to 106.5.
            FinishLineSegment segment = New<FinishLineSegment>(99 + 3 * m, -1, 0, 3);
            segment.multiplier = m;
            return segment.transform;
        }).ToArray());
        Set(level, "playerAvatar", avatars[0]);
        Set(level, "bots", avatars.Skip(1).Select(a => a.gameObject.AddComponent<Bot>()).ToArray());
        Set(level, "finishLine", finish);
        Set(level, "confetti", New<ParticleSystem>());
        Set(level, "levelLoader", New<LevelLoader>());
    }
}
