/// <summary>
/// Keeps what the HUD would show in fields: level, paint score, speed, progress fraction, two
/// colours and one slot per bot. The nineteen slots match the nineteen bots of Main, so an index
/// past 18 throws; each slot stays hidden with zero progress until it is set.
/// </summary>
public class HudUi : UiPanel {
    public int level, paintScore;
    public float speed, progressT;
    public Color paintScoreTextColor, levelFillColor;
    public (bool shown, float offset, Color color, float progress, bool dead)[] bots = new (bool, float, Color, float, bool)[19];

    public void Init(int level) => this.level = level;
    public void SetPaintScore(int score) => paintScore = score;
    public void SetSpeed(float speed) => this.speed = speed;
    public void SetProgressT(float t) => progressT = t;
    public void SetPaintScoreTextColor(Color color) => paintScoreTextColor = color;
    public void SetLevelFillColor(Color color) => levelFillColor = color;
    public void InitBotProgress(int i, bool show, float offset) => (bots[i].shown, bots[i].offset) = (show, offset);
    public void SetBotIconColor(int i, Color color) => bots[i].color = color;
    public void SetBotProgress(int i, float t) => bots[i].progress = t;
    public void SetBotDead(int i, bool dead) => bots[i].dead = dead;
}
