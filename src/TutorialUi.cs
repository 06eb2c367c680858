/// <summary>
/// Stores the text and picture that Init passes for the tutorial screen.
/// </summary>
public class TutorialUi : UiPanel {
    public string text;
    public Sprite picture;

    public void Init(string text, Sprite picture) => (this.text, this.picture) = (text, picture);
}
