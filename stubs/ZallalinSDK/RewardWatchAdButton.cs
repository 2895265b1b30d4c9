// Stand-in for the ZallalinSDK plug-in's rewarded-ad button: its click runs availableActionButton,
// and the SDK runs finishWatchAdAction once the ad is watched. Not its code.
using System;
using UnityEngine;

public class RewardWatchAdButton : MonoBehaviour
{
    public Action<RewardWatchAdButton> availableActionButton;
    public Action finishWatchAdAction;

    public void OnClick()
    {
        if (availableActionButton != null) availableActionButton(this);
    }
}
