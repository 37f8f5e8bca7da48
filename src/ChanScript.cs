using UnityEngine;

public class ChanScript : MonoBehaviour
{
    public Animator anim;
    
    
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

    }

    public void StartDance()
    {
        anim.CrossFade("reset", 0.01f);
    }

    public void NewDance()
    {
        // Integer Random.Range excludes the upper bound, so this picks dance1 through dance9.
        int d = Random.Range(1, 10);
        anim.CrossFade("dance" + d, 0.01f);
    }
}
