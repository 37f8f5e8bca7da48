/*
 * Two end-to-end checks run the game through Program.Do commands and read its status line. One
 * starts a round with a key and follows fun, notes, clicks and dances. The other plays until a
 * loss, then checks the stored high score and the restart.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    static GameManager Load()
    {
        // Removes the stored high score so each test starts with none and an empty high score
        // text.
        System.IO.File.Delete(PlayerPrefs.PathOf("highscore"));
        Program.Load();
        return Object.FindObjectOfType<GameManager>();
    }

    /// <summary>
    /// Clicks the note's own centre, where the hit-test distance is zero.
    /// </summary>
    static void Click(GameObject note) => Program.Do($"click {note.transform.position.x} {note.transform.position.y}");

    [Fact]
    public void KeyStartsRoundWithFunNotesAndDances()
    {
        var game = Load();
        // "wait 0.02" truncates to a single frame.
        Assert.EndsWith("idle '' panel True", Program.Do("wait 0.02"));
        Assert.EndsWith("reset '' panel False", Program.Do("key"));
        Assert.True(game.ambient.gameObject.activeSelf && game.GetComponent<AudioSource>().isPlaying);
        Assert.StartsWith("0000947 fun 0.950", Program.Do("wait 1"));
        var fun = game.funBar.GetComponent<UnityEngine.UI.Slider>().value;
        Assert.Equal((0.5f + fun / 2, 0.3f + fun * 0.7f, 0.2f * fun, 500 * fun), (game.chan.anim.speed, game.funBar.bg.color.g, game.GetComponent<AudioSource>().volume, game.ambient.emission.rateOverTime));
        var note = Program.Notes()[0];
        Assert.True(note.transform.position is { x: >= -8 and <= 8, y: >= -4 and <= 4 } && game.noteSpawner.frequency < 1);
        Click(note);
        Assert.False(note);
        Program.Do("click 99 99");
        note = Program.Notes()[0];
        Assert.Matches("fun 0.694 dance[1-9] ", Program.Do("wait 2"));
        Assert.False(note);
        Assert.Contains(" dance", Program.Do("key"));
    }

    [Fact]
    public void LossKeepsBeatenHighScoreAndRestarts()
    {
        Load();
        Program.Do("key");
        Program.Do("wait 20");
        var late = Program.Notes()[^1];
        Click(late);
        Assert.True(late);
        Assert.Contains(" fail ", Program.Do("key"));
        Assert.Contains("'HighScore: 8442' panel True", Program.Do("wait 2"));
        // A stored score above any score reached makes the next loss keep that score in the high
        // score text.
        PlayerPrefs.SetInt("highscore", 9999999);
        Program.Do("key");
        Assert.Contains("9999999' panel True", Program.Do("wait 22"));
    }
}
