using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message window. AddInfo shows a text; confirming sends okMethod to the target, cancelling
/// sends cancelMethod when one is given. A one-button window has no cancel.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    private static InfoWindowsCtrl single;
    public GameObject window;
    public Text infoText;
    public GameObject cancelButton;
    private GameObject target;
    private string okMethod;
    private string cancelMethod;

    void Awake()
    {
        single = this;
    }

    public static void AddInfo(GameObject target, string info, string okMethod, bool oneButton, string cancelMethod)
    {
        single.target = target;
        single.okMethod = okMethod;
        single.cancelMethod = cancelMethod;
        single.infoText.text = info;
        single.cancelButton.SetActive(!oneButton);
        single.window.SetActive(true);
    }

    public void OnOk()
    {
        window.SetActive(false);
        if (!string.IsNullOrEmpty(okMethod))
        {
            target.SendMessage(okMethod);
        }
    }

    public void OnCancel()
    {
        window.SetActive(false);
        if (!string.IsNullOrEmpty(cancelMethod))
        {
            target.SendMessage(cancelMethod);
        }
    }
}
