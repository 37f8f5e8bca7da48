using UnityEngine;

public class NoteScript : MonoBehaviour
{
    public float fadeSpeed;
    public float destroyThreshold;
    public FunBar funbar;
    public float value;

    // Start is called before the first frame update
    void Start()
    {
        // FindObjectOfType skips inactive objects, so this stays null if the bar is already
        // disabled.
        funbar = FindObjectOfType<FunBar>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale -= Vector3.one * fadeSpeed * Time.deltaTime;
        // Only x is checked, which assumes uniform scaling.
        if (transform.localScale.x < destroyThreshold)
        {
            Destroy(gameObject);
        }
    }

    private void OnMouseDown()
    {
        if (!funbar)
        {
            return;
        }
        funbar.AddValue(value);
        Destroy(gameObject);
    }
}
