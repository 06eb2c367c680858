/*
 * Holds up to 20 result rows, one per racer and null until set, along with the player's position
 * and score; Continue requests Main, which Program builds on its next frame.
 */
using System;
using UnityEngine.SceneManagement;

public class LevelCompleteUi : UiPanel {
    public (double time, Color color, bool isPlayer)?[] rows = new (double, Color, bool)?[20];
    public int position, score;

    public void ResetPlayerTimes() => Array.Clear(rows);
    public void SetPlayerTime(int i, double time, Color color, bool isPlayer) => rows[i] = (time, color, isPlayer);
    public void Init(int position, int score) => (this.position, this.score) = (position, score);

    public void OnContinuePressed() => SceneManager.LoadScene("Main");
}
