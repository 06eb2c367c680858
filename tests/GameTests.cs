/*
 * Runs whole games through Program's frame loop and checks the HUD, the results panel and the
 * avatars: level set-up, running, knock-outs, skin colours, finishing places and the slide
 * multiplier. Load rebuilds the scene, but statics such as Time.time and the level progress carry
 * over between tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class GameTests {
    static GameUi Ui => GameManager.Instance.gameUi;

    static void Frames(int count, bool hold = true) {
        for (int i = 0; i < count; i++) Frame(hold);
    }

    [Fact]
    public void LevelSceneLoadsMainWhichSetsTheLevelUp() {
        Load("Level6");
        Assert.Equal((6, 19, SkinColorManager.Instance.GetSelectedSkinColor()), (Ui.hudUi.level, Bots.Length, Player.PaintColor));
    }

    [Fact]
    public void TapStartsHoldingRunsLettingGoStopsAndTheHudFollows() {
        Load("Level1");
        Frames(100);
        float x = Player.transform.position.x;
        Frames(1);
        // x is read before the extra frame, and progress is expected to be x / 100 with the finish
        // at 100.
        Assert.Equal((10, 3, x / 100, (int) x, false), (Player.Speed, Bots.Count(b => b.avatar.Speed > 0), Ui.hudUi.progressT, Ui.hudUi.paintScore, Ui.mainMenuUi.gameObject.activeSelf));
        // Slowing by 0.2 a frame, the player stops from 10 within 50 of these 60 frames.
        Frames(60, false);
        Assert.Equal(0, Player.Speed);
    }

    [Fact]
    public void ObstacleKnocksOutWhileItSwingsAndRanksPutKnockedOutLast() {
        Load("Level1");
        for (int i = 0; i < 2; i++) {
            // Time 10 gives 10 % 2 = 0, which is swinging, so bot 0 at the level 1 obstacle's x of
            // 50 is knocked out; time 11.5 gives 1.5, so bot 1 at the same spot is spared.
            Time.time = 10 + 1.5f * i;
            Bots[i].transform.position = new(50, 0, 1 + i);
            Frames(1);
        }
        Assert.Equal((true, false, 4, 1), (Ui.hudUi.bots[0].dead, Ui.hudUi.bots[1].dead, Bots[0].avatar.RacePosition, Bots[1].avatar.RacePosition));
    }

    [Fact]
    public void SkinColorRecoloursThePlayerUntilTheLevelIsLeft() {
        Load("Level1");
        (SkinColorManager skins, Avatar player) = (SkinColorManager.Instance, Player);
        skins.SelectSkinColor(3);
        Assert.Equal(skins.GetSelectedSkinColor(), player.PaintColor);
        Ui.levelCompleteUi.OnContinuePressed();
        Frames(1);
        skins.SelectSkinColor(1);
        Assert.NotEqual(skins.GetSelectedSkinColor(), player.PaintColor);
    }

    [Fact]
    public void FinishingFillsTheRowAndSetsTheStreak() {
        Load("Level1");
        foreach ((int place, int botSpeed) in new[] { (3, 6), (1, 7), (3, 6) }) {
            Frames(1);
            Frames(60, false);
            // The finish box holds x 99.5 to 100.5, so the bots at 99.9 and the player at 99.6
            // cross without moving, and the place − 1 bots set there precede the player.
            for (int i = 0; i < 3; i++) Bots[i].transform.position = new(i < place - 1 ? 99.9f : 0, 0, i + 1);
            Player.transform.position = new(99.6f, 0, 0);
            Frames(3, false);
            Assert.Equal((true, 99), (Ui.levelCompleteUi.rows[place - 1].Value.isPlayer, Ui.levelCompleteUi.score));
            Ui.levelCompleteUi.OnContinuePressed();
            Frames(1);
            Assert.Equal(botSpeed, Bots[0].avatar.maxSpeed);
        }
    }

    [Fact]
    public void SlideEndScoresPaintTimesTheSegmentsMultiplier() {
        // Level 0 has no obstacles; from 10 m/s the slide after crossing near x 99.6 adds 4.9 m
        // and ends over segment 2 (103.5 to 106.5), hence PaintScore × 2.
        Load("Level0");
        Frames(600);
        Assert.Equal((Player.PaintScore * 2, 1, true, "How to play"), (Ui.levelCompleteUi.score, GameManager.Instance.LevelProgress, Object.FindObjectsOfType<ParticleSystem>()[0].isPlaying, Ui.tutorialUi.text[..11]));
    }
}
