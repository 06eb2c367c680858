/// <summary>
/// Adds nothing to UiPanel; stands for the main menu screen.
/// </summary>
public class MainMenuUi : UiPanel {
}
