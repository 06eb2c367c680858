/// <summary>
/// Passes a level's obstacle x positions from GameManager to LevelLoader.
/// </summary>
public class LevelData {
    public float[] obstacleXs;
}
