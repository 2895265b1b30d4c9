/*
 * Shows one set of UI objects and hides another, depending on whether ModeInfo's saved flag says
 * free mode. Start applies this once, and SetModeUI can be called again later. In free mode it
 * also moves the money and star group to a fixed anchor.
 */
using UnityEngine;

public class FreeModeUI : MonoBehaviour {
    public GameObject[] freeModeUI;
    public GameObject[] nomalModeUI;
    public GameObject StarInfoGroup;
    void Start()
    {
        SetModeUI(ModeInfo.GetSington().IsInFreeMode());
    }

    public void SetModeUI(bool isFreeMode)
    {
        for (int i = 0; i < freeModeUI.Length; i++)
        {
            // Null entries are skipped, and SetActive is called only when the state would change.
            if (freeModeUI[i] != null && freeModeUI[i].activeSelf != isFreeMode)
            {
                freeModeUI[i].gameObject.SetActive(isFreeMode);
            }
        }
        for (int i = 0; i < nomalModeUI.Length; i++)
        {
            if (nomalModeUI[i] != null&&nomalModeUI[i].activeSelf != !isFreeMode)
            {
                nomalModeUI[i].SetActive(!isFreeMode);
            }
        }

        //自由模式移动钱和星UI
        if(isFreeMode && StarInfoGroup != null)
        {
            StarInfoGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(-40.56f, -20.7f);
        }
    }
}
