using UnityEngine;

/// <summary>
/// Floats a copied coin text up from where it was placed, then removes it.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
    public float speed = 100;
    public float duration = 1;
    private bool playing;
    private float playTime;

    public void PlayAnim()
    {
        playing = true;
        playTime = 0;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        playTime += Time.deltaTime;
        RectTransform rect = GetComponent<RectTransform>();
        rect.anchoredPosition = rect.anchoredPosition + new Vector2(0, speed * Time.deltaTime);
        if (playTime >= duration)
        {
            Destroy(gameObject);
        }
    }
}
