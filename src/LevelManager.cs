/*
 * Runs one race level: if a GameManager exists it registers itself and sets the level up,
 * otherwise it stores its own level number as progress and loads the "Main" scene instead. Init
 * loads the level data, places the camera, trims and colours the bots, and waits for the first
 * input, which starts the race and from then on routes input to the player avatar. While racing,
 * Update feeds speed, progress and paint score to the HUD, and FixedUpdate re-ranks the avatars.
 * Avatar events for crossing the line, ending the slide and being knocked out drive times, win
 * streak, scoring and effects.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

    #region Member Variables   

    public static LevelManager Instance;

    //The number of levels won in a row by the player
    //Static, because it's persistent between levels
    private static int winStreak;

    public GameCamera cam;

    public int LevelNumber = 1;

    [SerializeField]
    private Avatar playerAvatar;
    [SerializeField]
    private Bot[] bots;
    [SerializeField]
    private LevelLoader levelLoader;

    [SerializeField]
    private List<Avatar> avatars;

    [SerializeField]
    private FinishLineTrigger finishLine;

    [SerializeField]
    private ParticleSystem confetti;

    private GameManager manager;
    private GameUi gameUi;

    private SkinColorManager skinColorManager;

    private bool raceStarted;

    #endregion

    #region Monobehaviour

    private void Start() {
        GameManager gameManager = GameManager.Instance;
        if (gameManager != null) {
            Instance = this;
            // Instance and LevelNumber are set before OnLevelLoaded and Init so both work with
            // this level's number.
            LevelNumber = gameManager.LevelProgress;
            gameManager.OnLevelLoaded(this);
            Init();
        } else {
            GameManager.SetLevelProgress(LevelNumber);
            SceneManager.LoadScene("Main");
        }
    }

    public void OnPlayPressed() {
    }

    //Called by start
    private void Init() {
        manager = GameManager.Instance;
        gameUi = manager.gameUi;
        skinColorManager = SkinColorManager.Instance;
        bool isTutorialLevel = LevelNumber == 0;
        // The follow distance is the camera's distance from the player as placed in the scene, and
        // the second distance is 2.5 units more; a 10-unit offset gives 10 and 12.5.
        Vector3 camOffset = cam.transform.position - playerAvatar.transform.position;
        float camDist = camOffset.magnitude;
        cam.SetAvatar(playerAvatar, camOffset.normalized, camDist, camDist + 2.5f, false);
        cam.SetLookTarget(playerAvatar.transform, Vector3.zero);
        levelLoader.LoadLevel(manager.LoadLevelData(LevelNumber));
        // Only the first input after Init starts the race, because RaceStarted unsubscribes
        // itself.
        gameUi.OnInputDown += RaceStarted;

        gameUi.hudUi.Init(LevelNumber);
        gameUi.hudUi.SetPaintScore(0);

        // SetBots must run before this loop because it cuts bots down to those used in this level,
        // so only those get colours, HUD icons and a place in avatars.
        SetBots();
        avatars = new List<Avatar>(bots.Length + 1);
        //setup bots
        for (int i = 0; i < bots.Length; i++) {
            Bot bot = bots[i];
            avatars.Add(bot.avatar);
            bot.avatar.SetColor(skinColorManager.GetRandomColor());
            gameUi.hudUi.SetBotIconColor(i, bot.avatar.PaintColor);
        }

        //setup player
        avatars.Add(playerAvatar);

        foreach (Avatar avatar in avatars) {
            avatar.OnCrossedFinishLine += OnAvatarCrossedFinishLine;
            avatar.OnFinishedRaceSlide += OnAvatarFinishedRaceSlide;
        }

        UpdateSkinColor(skinColorManager.GetSelectedSkinColor());
        skinColorManager.OnSkinColorChanged += UpdateSkinColor;

        // Positions are assigned once here, since FixedUpdate refreshes them only after the race
        // has started.
        RefreshAvatarsPosition();

        if (isTutorialLevel) {
            gameUi.tutorialUi.Init($"{LocManager.Get("Tutorial.HowToPlayTitle")}:\n<align=left>\n" +
                           $"1 - {LocManager.Get("Tutorial.HowToPlay1")}\n" +
                           $"2 - {LocManager.Get("Tutorial.HowToPlay2")}\n" +
                           $"3 - {LocManager.Get("Tutorial.HowToPlay3")}", null);
            gameUi.tutorialUi.Show(true, true);
        }
    }

    private void SetBots() {
        float maxWinStreakBonus = 5;

        float playerSpeed = playerAvatar.maxSpeed + 1;
        // Bots start 5 below the player's top speed plus 1 and close the gap by 1 per consecutive
        // win, capped at 5 wins; player maxSpeed 10 with winStreak 2 gives Lerp(6, 11, 0.4) = 8.
        float botSpeed = Mathf.Lerp(playerSpeed - maxWinStreakBonus, playerSpeed, Mathf.Clamp01(winStreak / maxWinStreakBonus));
        Bot[] botsInLevel;

        int botsCount = 3;

        // Level 0 has no bots, every sixth level has 19 and the rest have 3; bots must hold at
        // least botsCount entries for the copy loop below.
        if (LevelNumber == 0) botsCount = 0;
        else if (LevelNumber % 6 == 0) {
            botsCount = 19;
        }

        if (botsCount == bots.Length) botsInLevel = bots;
        else botsInLevel = new Bot[botsCount];

        for (int i = 0; i < bots.Length; i++) {
            bool show = i < botsCount;
            bots[i].gameObject.SetActive(show);
            // Active bots get evenly spread HUD slots; with 3 bots the fractions are 0, 0.5 and 1.
            gameUi.hudUi.InitBotProgress(i, show, (float)i / (botsCount - 1));
        }

        for (int i = 0; i < botsInLevel.Length; i++) {
            botsInLevel[i] = bots[i];
            botsInLevel[i].avatar.maxSpeed = botSpeed;
            botsInLevel[i].avatar.OnKnockedOut += OnAvatarKnockedOut;
        }
        
        // From here on bots holds only this level's bots, so an index into it matches the HUD slot
        // index used in Update and OnAvatarKnockedOut.
        bots = botsInLevel;
    }

    private void RaceStarted() {
        raceStarted = true;
        AudioManager.PlayRaceStart();
        gameUi.levelCompleteUi.ResetPlayerTimes();
        gameUi.mainMenuUi.Show(false, false);
        gameUi.skinColorUi.Show(false, false);
        gameUi.hudUi.Show(true, true);
        // The press that starts the race is passed on to the player directly, because OnInputDown
        // is subscribed only after that press has fired.
        OnInputDown();
        gameUi.OnInputDown -= RaceStarted;
        gameUi.OnInputDown += OnInputDown;
        gameUi.OnInputUp += OnInputUp;
        foreach (Bot bot in bots) {
            bot.StartToRace();
        }
        foreach (Avatar avatar in avatars) {
            avatar.OnRaceStarted();
        }

        AnalyticsManager.OnLevelStarted(LevelNumber);

        // Over one second the camera's look offset eases from zero to (2, 2, 0).
        DOTween.To((f) => {
            Vector3 lookTargetOffset = Vector3.Lerp(Vector3.zero, new Vector3(2f, 2f, 0f), f);
            cam.SetLookTarget(playerAvatar.transform, lookTargetOffset);
        }, 0, 1, 1);

        AdsManager.AttemptShowAd();
    }

    void Update() {
        if (gameUi) {
            gameUi.hudUi.SetSpeed(playerAvatar.Speed);
            if (!playerAvatar.FinishedRace) {
                float playerX = playerAvatar.transform.position.x;
                float finishLineX = finishLine.transform.position.x;
                // Progress is x divided by the finish line's x, so it is measured from x = 0; a
                // player at 25 with the line at 100 gets 0.25.
                if (finishLineX > 0) {
                    float playerProgressT = playerX / finishLineX;
                    gameUi.hudUi.SetProgressT(playerProgressT);
                    for (int i = 0; i < bots.Length; i++) {
                        // A knocked-out bot keeps the last progress it showed.
                        if (!bots[i].avatar.KnockedOut) {
                            float botX = bots[i].transform.position.x;
                            float botProgressT = botX / finishLineX;
                            gameUi.hudUi.SetBotProgress(i, botProgressT);
                        }
                    }
                }
            }

            gameUi.hudUi.SetPaintScore(playerAvatar.PaintScore);
        }
    }

    private void UpdateSkinColor(Color newColor) {
        playerAvatar.SetColor(newColor);
        gameUi.hudUi.SetPaintScoreTextColor(newColor);
        gameUi.hudUi.SetLevelFillColor(newColor);
    }

    void FixedUpdate() {
        if (raceStarted)
            RefreshAvatarsPosition();
    }

    #endregion

    private void RefreshAvatarsPosition() {
        // Avatars still in the race come first, ordered by descending x, and knocked-out ones go
        // last; the resulting index plus one is each race position.
        avatars.Sort((a1, a2) => {
            //Putting the knocked out ones at the back
            if (a1.KnockedOut != a2.KnockedOut) {
                if (a1.KnockedOut)
                    return 1;
                return -1;
            }

            float a1X = a1.transform.position.x;
            float a2X = a2.transform.position.x;

            return -a1X.CompareTo(a2X);
        });

        for (int i = 0; i < avatars.Count; i++) {
            avatars[i].SetRacePosition(i + 1);
        }
    }

    private void OnInputDown() {
        playerAvatar.InputDown();
    }
    private void OnInputUp() {
        playerAvatar.InputUp();
    }

    /// <summary>
    /// Removing a handler that is not subscribed leaves a C# event unchanged, so this also covers
    /// destruction before the race started.
    /// </summary>
    private void UnsubFromInput() {
        if (gameUi) {
            gameUi.OnInputDown -= OnInputDown;
            gameUi.OnInputUp -= OnInputUp;
            gameUi.OnInputDown -= RaceStarted;
        }
    }

    private void OnDestroy() {
        UnsubFromInput();

        if (skinColorManager) {
            skinColorManager.OnSkinColorChanged -= UpdateSkinColor;
        }
    }

    private void OnAvatarCrossedFinishLine(Avatar avatar) {
        double timeElapsed = avatar.GetTotalRaceDuration().TotalSeconds;
        // Results slots are indexed by race position at the moment of crossing, so slot 0 belongs
        // to whoever is first then.
        gameUi.levelCompleteUi.SetPlayerTime(avatar.RacePosition - 1, timeElapsed, avatar.PaintColor, avatar.isPlayer);
        if (avatar.isPlayer) {
            AudioManager.PlayLevelComplete();

            // Only a first place extends the streak; any other finish resets it to 0, which brings
            // the next level's bots back to their slowest.
            if (avatar.RacePosition == 1) winStreak++;
            else winStreak = 0;

            cam.SetLookTarget(playerAvatar.transform, Vector3.zero);

            // After crossing, player input no longer steers the avatar.
            UnsubFromInput();
        }
        else avatar.GetComponent<Bot>().Stop();
    }

    private void OnAvatarFinishedRaceSlide(Avatar avatar) {
        if (avatar.isPlayer) {
            AudioManager.PlayStar();

            finishLine.StopPillowMeters();
            cam.SetAvatar(null, Vector3.zero, 0, 0, false);
            cam.SetLookTarget(null, Vector3.zero);

            //Check the current tile in order to apply a multiplier
            float multiplier = 1;
            // The segment under the player, found within 100 units below, supplies the score
            // multiplier; with no segment hit it stays 1.
            if (Physics.Raycast(new Ray(avatar.transform.position, Vector3.down), out RaycastHit hit, 100f)) {
                if (hit.collider.GetComponent<FinishLineSegment>() is var finishLineSegment && finishLineSegment) {
                    multiplier = finishLineSegment.multiplier;
                    finishLineSegment.DoGlowEffect();
                }
            }

            manager.OnLevelCompleted(avatar.RacePosition, avatar.PaintScore, multiplier);

            AnalyticsManager.OnLevelCompleted(LevelNumber);

            // Confetti plays only for first or second place.
            if (avatar.RacePosition <= 2) {
                confetti.transform.position = avatar.transform.position;
                confetti.Play();
            }
        }
    }

    private void OnAvatarKnockedOut(Avatar avatar) {
        // The bot's index in bots is its HUD slot, so the matching slot is marked dead.
        for (int i = 0; i < bots.Length; i++) {
            if (avatar == bots[i].avatar) {
                gameUi.hudUi.SetBotDead(i, true);
            }
        }
    }
}
