/*
 * Holds the five panels and, on each Update, turns a press or release of mouse button 0 into
 * OnInputDown or OnInputUp.
 */
using System;

public class GameUi : MonoBehaviour {
    public event Action OnInputDown, OnInputUp;

    public HudUi hudUi;
    public TutorialUi tutorialUi;
    public LevelCompleteUi levelCompleteUi;
    public MainMenuUi mainMenuUi;
    public SkinColorUi skinColorUi;

    void Update() {
        if (Input.GetMouseButtonDown(0)) OnInputDown?.Invoke();
        if (Input.GetMouseButtonUp(0)) OnInputUp?.Invoke();
    }
}
