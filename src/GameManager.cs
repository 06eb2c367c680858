/// <summary>
/// Keeps the last awakened instance in Instance and the level progress in a static that outlives
/// scene rebuilds. On load it shows the menu and skin panels and hides the HUD and results. On
/// completion it adds one to progress and scores paint × multiplier, truncated. Past the table,
/// levels cycle through 1 to 3: level 4 gives (4 − 1) % 3 + 1 = 1.
/// </summary>
public class GameManager : MonoBehaviour {
    public static GameManager Instance;

    private static int levelProgress;

    //Obstacles' x per level; past the last level it repeats from level 1
    private static float[][] levels = { new float[0], new[] { 50f }, new[] { 35f, 70f }, new[] { 30f, 50f, 70f } };

    public GameUi gameUi;

    public int LevelProgress => levelProgress;

    void Awake() => Instance = this;
    void OnDestroy() => Instance = null;

    public static void SetLevelProgress(int level) => levelProgress = level;

    public void OnLevelLoaded(LevelManager levelManager) {
        gameUi.mainMenuUi.Show(true, false);
        gameUi.skinColorUi.Show(true, false);
        gameUi.hudUi.Show(false, false);
        gameUi.levelCompleteUi.Show(false, false);
    }

    public LevelData LoadLevelData(int level) => new() { obstacleXs = levels[level < levels.Length ? level : (level - 1) % (levels.Length - 1) + 1] };

    public void OnLevelCompleted(int position, int paintScore, float multiplier) {
        levelProgress++;
        gameUi.levelCompleteUi.Show(true, true);
        gameUi.levelCompleteUi.Init(position, (int) (paintScore * multiplier));
    }
}
