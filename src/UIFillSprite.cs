/*
 * Copies the public fillAmount onto the sibling UISprite every frame, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
public class UIFillSprite : MonoBehaviour
{
    UISprite sprite;

    public float fillAmount;

    void Start()
    {
        sprite = GetComponent<UISprite>();
    }

    void Update()
    {
        sprite.fillAmount = fillAmount;
    }
}
