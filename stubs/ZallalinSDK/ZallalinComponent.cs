// Stand-in for the ZallalinSDK plug-in's base component: the SDK tells it of a finished purchase
// (BuySucceeded) and of refreshed settings (FreashData); both do nothing unless overridden. Not its code.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
    public virtual void FreashData() { }
}
