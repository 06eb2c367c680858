/// <summary>
/// Adds nothing to UiPanel; stands for the skin colour picker.
/// </summary>
public class SkinColorUi : UiPanel {
}
