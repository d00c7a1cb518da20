/*
 * Drives a UI button for ads: when _checkRewardAvailability is set, it polls every two seconds
 * whether the configured placement is ready and toggles the button's interactable state. Its
 * public methods forward clicks to AdvertiseService for rewarded or skippable ads on that same
 * placement.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Advertise
{
    public class AdButton : MonoBehaviour
    {
        [SerializeField]
        bool
            _checkRewardAvailability;
        [SerializeField]
        private Button _button;

        private const float CHECK_STATE_DELAY = 0f;
        private const float CHECK_STATE_REPEAT_RATE = 2f;

        [SerializeField]
        private string _placementID = string.Empty;

        private void Start()
        {
            if (_checkRewardAvailability)
            {
                InvokeRepeating("CheckState", CHECK_STATE_DELAY, CHECK_STATE_REPEAT_RATE);
            }
        }

        private void CheckState()
        {
            _button.interactable = UnityEngine.Advertisements.Advertisement.IsReady(_placementID);
        }

        public void ShowRewarded(int rewardID)
        {
            // The int from the button event is cast straight to RewardType; a value with no
            // matching case in GetCallback gets a null callback, so the ad shows but grants
            // nothing.
            RewardType id = (RewardType)rewardID;

            AdvertiseService.Instance.ShowRewardedVideo(id, _placementID);
        }

        public void ShowSkipableAds()
        {
            AdvertiseService.Instance.ShowSkipableAds(_placementID);
        }
    }
}
