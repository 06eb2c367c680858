/*
 * Moves a racer along x once the race starts: each FixedUpdate adds maxSpeed per second while
 * input is held and takes it away otherwise, clamped to 0..maxSpeed. After the finish it only
 * slows, and on reaching 0 it stops racing and raises OnFinishedRaceSlide. A knock-out and a
 * finish each take effect once, and each rules out the other.
 */
using System;

public class Avatar : MonoBehaviour {
    public bool isPlayer;
    public float maxSpeed = 10;

    public float Speed { get; private set; }
    public int PaintScore => (int) transform.position.x;
    public Color PaintColor { get; private set; }
    public int RacePosition { get; private set; }
    public bool KnockedOut { get; private set; }
    public bool FinishedRace { get; private set; }

    public event Action<Avatar> OnKnockedOut, OnCrossedFinishLine, OnFinishedRaceSlide;

    private bool racing, inputHeld;
    private float raceStartTime, finishTime;

    public void SetColor(Color color) => PaintColor = color;
    public void SetRacePosition(int position) => RacePosition = position;
    public void InputDown() => inputHeld = true;
    public void InputUp() => inputHeld = false;
    public void OnRaceStarted() => (racing, raceStartTime) = (true, Time.time);
    public TimeSpan GetTotalRaceDuration() => TimeSpan.FromSeconds((FinishedRace ? finishTime : Time.time) - raceStartTime);

    void FixedUpdate() {
        if (!racing) return;
        // At maxSpeed 10 and 0.02 s per frame, speed changes by 0.2 a frame: 50 frames reach top
        // speed, and a slide from 10 covers 4.9 m.
        Speed = Math.Clamp(Speed + (inputHeld && !FinishedRace ? maxSpeed : -maxSpeed) * Time.deltaTime, 0, maxSpeed);
        transform.position += new Vector3(Speed * Time.deltaTime, 0, 0);
        if (FinishedRace && Speed == 0) {
            racing = false;
            OnFinishedRaceSlide?.Invoke(this);
        }
    }

    public void KnockOut() {
        if (KnockedOut || FinishedRace) return;
        (KnockedOut, racing, Speed) = (true, false, 0);
        OnKnockedOut?.Invoke(this);
    }

    public void CrossFinishLine() {
        if (FinishedRace || KnockedOut) return;
        (FinishedRace, finishTime) = (true, Time.time);
        OnCrossedFinishLine?.Invoke(this);
    }
}
