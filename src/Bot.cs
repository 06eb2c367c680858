/// <summary>
/// Finds its Avatar on Awake; starting to race holds its input, and stopping releases it.
/// </summary>
public class Bot : MonoBehaviour {
    public Avatar avatar;

    void Awake() => avatar = GetComponent<Avatar>();

    public void StartToRace() => avatar.InputDown();
    public void Stop() => avatar.InputUp();
}
