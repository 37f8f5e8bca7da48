/*
 * Runs a fun meter that starts at 1 and drains a little more each second, because the drain rate
 * itself grows by decayDecay per second. Every left click costs 0.1, and AddValue, which notes
 * call when clicked, raises the meter, clamped to 0..1. The meter drives the slider, score rate,
 * dance speed, background brightness, music volume and particle rate. At zero it submits the score
 * to GameManager and shuts itself off.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FunBar : MonoBehaviour
{
    Slider slider;
    float value = 1;
    int score = 0;
    public float decay = 0.05f;
    public float decayDecay = 0.001f;

    public TextMeshProUGUI scoreText;
    public ChanScript chan;
    public SpriteRenderer bg;
    public ParticleSystem ambient;
    public AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        slider = GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        value -= decay * Time.deltaTime;
        decay += decayDecay * Time.deltaTime;
        slider.value = value;

        if (Input.GetMouseButtonDown(0))
        {
            value -= 0.1f;
        }

        // Score grows with the meter: at value 1 and a 0.016 s frame this adds 16, at 0.5 it adds
        // 8.
        score += Mathf.FloorToInt(1000 * Time.deltaTime * value);
        scoreText.text = score.ToString("D7");
        chan.anim.speed = 0.5f + value / 2;
        bg.color = Color.HSVToRGB(0, 0, 0.3f + value * 0.7f);
        source.volume = 0.2f * value; 
        var emission = ambient.emission;
        emission.rateOverTime = 500 * value;

        if (value <= 0)
        {
            FindObjectOfType<GameManager>().SubmitHighScore(score);

            chan.anim.speed = 1;
            chan.anim.CrossFade("fail", 0.01f);
            // Deactivating stops Update, so the game-over branch runs just once.
            gameObject.SetActive(false);
        }
    }

    public void AddValue(float addition)
    {
        value += addition;
        value = Mathf.Clamp01(value);
    }
}
