using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin price of getting back into a failed level, shown on its button.
/// </summary>
public class CashSave : MonoBehaviour
{
    public int priceNumber = 500;
    public Text priceText;

    void Start()
    {
        priceText.text = priceNumber.ToString();
    }
}
