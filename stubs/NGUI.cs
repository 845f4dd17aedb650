// Stand-in for NGUI's widgets, a renderer: they hold what the screen would show and draw nothing.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float fillAmount;
}

public class UILabel : MonoBehaviour
{
    public string text;
}
