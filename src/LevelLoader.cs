/// <summary>
/// Adds one obstacle per x: a 1 × 4 × 40 trigger at y 0, z 0 that reaches every lane and carries an
/// Obstacle.
/// </summary>
public class LevelLoader : MonoBehaviour {
    public void LoadLevel(LevelData data) {
        foreach (float x in data.obstacleXs) {
            GameObject obstacle = new();
            obstacle.transform.position = new(x, 0, 0);
            Collider box = obstacle.AddComponent<Collider>();
            (box.size, box.isTrigger) = (new(1, 4, 40), true);
            obstacle.AddComponent<Obstacle>();
        }
    }
}
