/// <summary>
/// Holds four colours and a selected index that starts at 0, and sets Instance on Awake. Selecting
/// raises OnSkinColorChanged; an index outside 0 to 3 is stored and then throws. Random picks cover
/// all four colours.
/// </summary>
public class SkinColorManager : MonoBehaviour {
    public static SkinColorManager Instance;

    public event System.Action<Color> OnSkinColorChanged;

    private Color[] colors = { new(1, .2f, .2f), new(.2f, .5f, 1), new(.3f, .9f, .3f), new(1, .8f, .1f) };
    private int selected;

    void Awake() => Instance = this;

    public Color GetSelectedSkinColor() => colors[selected];
    public Color GetRandomColor() => colors[Random.Range(0, colors.Length)];

    public void SelectSkinColor(int i) {
        selected = i;
        OnSkinColorChanged?.Invoke(colors[i]);
    }
}
