// Stand-in for Unity UI's Slider.
namespace UnityEngine.UI;

public class Slider : Component
{
    public float value;
}
