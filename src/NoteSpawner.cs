/*
 * Spawns a note prefab at a random point inside bounds whenever the timer runs out, with the
 * interval shrinking by frequencyDecay each second.
 */
using UnityEngine;

public class NoteSpawner : MonoBehaviour
{
    public Bounds bounds;
    public float frequency;
    public float frequencyDecay;
    public GameObject notePrefab;
    /// <summary>
    /// Starts at zero, so the first note appears on the first frame.
    /// </summary>
    float timer = 0;
    void Update()
    {
        timer -= Time.deltaTime;
        frequency -= frequencyDecay * Time.deltaTime;

        if (timer <= 0)
        {
            timer = frequency;
            Instantiate(notePrefab, new Vector2(Random.Range(bounds.min.x, bounds.max.x), Random.Range(bounds.min.y, bounds.max.y)), Quaternion.identity);
        }
    }
}
