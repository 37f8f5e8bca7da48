/*
 * Runs the round cycle. Start hides the fun bar, spawner and particles, shows the start panel, and
 * shows the saved high score if one exists. Any key while the spawner is inactive starts the
 * round, the dance and the music. FunBar calls SubmitHighScore at game over, which saves a higher
 * score and reloads the scene three seconds later, returning to the start state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public FunBar funBar;
    public NoteSpawner noteSpawner;
    public GameObject startPanel;
    public ParticleSystem ambient;
    public ChanScript chan;
    public TextMeshProUGUI highScoreText;
    public AudioClip music;

    AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        funBar.gameObject.SetActive(false);
        noteSpawner.gameObject.SetActive(false);
        ambient.gameObject.SetActive(false);
        startPanel.gameObject.SetActive(true);

        if (PlayerPrefs.HasKey("highscore"))
        {
            highScoreText.text = "HighScore: " + PlayerPrefs.GetInt("highscore");
        }
        else
        {
            highScoreText.text = "";
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The spawner's active flag marks a running round, so key presses during play don't
        // restart it.
        if (!noteSpawner.gameObject.activeSelf && Input.anyKeyDown)
        {
            funBar.gameObject.SetActive(true);
            noteSpawner.gameObject.SetActive(true);
            ambient.gameObject.SetActive(true);
            startPanel.gameObject.SetActive(false);
            chan.StartDance();
            source.clip = music;
            source.Play();
        }
    }

    public void SubmitHighScore(int score)
    {
        // GetInt returns 0 when no score is stored, so the first positive score gets saved.
        if(score > PlayerPrefs.GetInt("highscore"))
        {
            PlayerPrefs.SetInt("highscore", score);
        }

        StartCoroutine(RestartGame());
    }

    private IEnumerator RestartGame()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Game");
    }
}
