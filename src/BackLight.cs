/*
 * Fades a sprite's alpha toward 1 while vertical input is held and horizontal input points to this
 * light's side (positive when isRight, negative otherwise), and toward 0 in every other case.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using GameDataEditor;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class BackLight : MonoBehaviour
{
    private SpriteRenderer sprender;
    public  bool isRight = false;
    void Start()
    {
        sprender = GetComponent<SpriteRenderer>();
    }
    void Update()
    {
        if(CrossPlatformInputManager.GetAxis("Vertical") != 0)
        {
            if (isRight)
            {
                if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
                {
                    // A Lerp factor of 5 times deltaTime eases exponentially: at 60 fps, each
                    // frame closes about 8% of the remaining gap to full alpha.
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1, 5 * Time.deltaTime));
                    return;
                }
            }
            else
            {
                if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
                {
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1, 5 * Time.deltaTime));
                    return;
                }
            }
        }
        // Reached when there is no vertical input, or when steering is zero or toward the other
        // side.
        sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 0, 5 * Time.deltaTime));
    }
}
