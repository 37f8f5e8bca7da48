// The start: builds scene "Game" and plays it from typed commands.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text: each input line is one command, and each reply is a one-line status
/// followed by one line per live note.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Load();
        while (System.Console.ReadLine() is string line)
        {
            System.Console.WriteLine(Do(line));
        }
    }

    /// <summary>
    /// The new GameObject adds itself to the current scene list in its constructor, so each call
    /// makes one scene object carrying a single T.
    /// </summary>
    static T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();

    public static void Load()
    {
        // An asset: made before the load clears the scene.
        var note = Add<NoteScript>();
        (note.fadeSpeed, note.destroyThreshold, note.value) = (0.5f, 0.1f, 0.2f);
        // This runs inside LoadScene after the scene and coroutine lists are replaced, so
        // everything built here is the live scene. The note made above stays off that list: Frame
        // never starts it, Notes() never returns it, and it serves only as the spawner's template.
        SceneManager.build = sceneName =>
        {
            var game = Add<GameManager>();
            var bar = game.funBar = Add<FunBar>();
            var spawner = game.noteSpawner = Add<NoteSpawner>();
            game.chan = bar.chan = Add<ChanScript>();
            game.chan.gameObject.AddComponent<Animator>();
            game.ambient = bar.ambient = Add<ParticleSystem>();
            game.highScoreText = Add<TextMeshProUGUI>();
            game.startPanel = new GameObject();
            game.music = new AudioClip();
            bar.source = game.gameObject.AddComponent<AudioSource>();
            bar.gameObject.AddComponent<Slider>();
            bar.scoreText = Add<TextMeshProUGUI>();
            bar.bg = Add<SpriteRenderer>();
            // This is the box the tests expect every note position to lie in.
            spawner.bounds = new Bounds { min = new Vector2(-8, -4), max = new Vector2(8, 4) };
            (spawner.frequency, spawner.frequencyDecay, spawner.notePrefab) = (1, 0.01f, note.gameObject);
        };
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Destroy removes a note's object from the scene list, so only live notes are returned.
    /// </summary>
    public static GameObject[] Notes() => GameObject.scene.Where(g => g.GetComponent<NoteScript>()).ToArray();

    public static string Do(string command)
    {
        var words = command.Split(' ');
        float Number(int i) => float.Parse(words[i]);
        Input.anyKeyDown = words[0] == "key";
        Input.mouseDown = words[0] == "click";
        // A click hits the first note whose centre lies within half its x scale of the point,
        // since 4·d² ≤ s² means d ≤ s/2. With scale 1, a point 0.4 away gives 0.64 ≤ 1 and hits,
        // while a point 0.6 away gives 1.44 and misses.
        var clicked = Input.mouseDown ? Notes().FirstOrDefault(g => g.transform.position - new Vector2(Number(1), Number(2)) is var d && 4 * (d.x * d.x + d.y * d.y) <= g.transform.localScale.x * g.transform.localScale.x) : null;
        // "wait s" runs s·60 frames, truncated, so "wait 1" is 60 frames and "wait 0.02" is 1.2,
        // which becomes 1. Every other command runs one frame. Frame clears the key and mouse
        // flags, so they count on the first frame only.
        for (var frames = words[0] == "wait" ? (int)(Number(1) * 60) : 1; frames > 0; frames--)
        {
            MonoBehaviour.Frame(clicked);
            clicked = null;
            var chan = Object.FindObjectOfType<ChanScript>();
            // Clip events: "reset" and the dances end after 2 s of animation time.
            if (chan.anim && chan.anim.state is not ("idle" or "fail") && (chan.anim.time += Time.deltaTime * chan.anim.speed) >= 2)
            {
                chan.NewDance();
            }
        }
        var game = Object.FindObjectOfType<GameManager>();
        return $"{game.funBar.scoreText.text} fun {game.funBar.GetComponent<Slider>().value:0.000} {game.chan.anim?.state} '{game.highScoreText.text}' panel {game.startPanel.activeSelf}"
            + string.Concat(Notes().Select(n => $"\nnote at {n.transform.position} scale {n.transform.localScale.x}"));
    }
}
