/*
 * Wraps Unity Ads as a scene singleton: it initializes the SDK on Start, shows a skippable ad when
 * Verify reports its JSON loaded and whenever the app resumes from pause, and shows rewarded
 * videos whose result callback grants a reward. Skippable ads are suppressed once the disable_ads
 * product is purchased; rewarded videos skip that check. A rewarded request picks its handler by
 * RewardType through GetCallback, and each handler acts only on a Finished result, applies its
 * effect through other game singletons and then raises OnRewardRecieved.
 */
using System;
using System.Collections.Generic;
using GameItems;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Advertise
{

    public class AdvertiseService : SingletonMonoBehaviour<AdvertiseService>
    {

        /// <summary>
        /// Passed to Advertisement.Initialize as the test-mode flag and echoed in the startup log.
        /// </summary>
        private const bool TEST_MODE = false;
        public const bool SHOW_ON_START = true;

        private const string GAME_ID = "YOUR_GAME_ID";
        private const string GAME_ID_PRO = "YOUR_GAME_ID";
        private const string GAME_ID_IOS = "YOUR_GAME_ID_IOS";

        private const string DISABLE_ADS_PRODUCT_KEY = "disable_ads";

        // Placement ID
        private const string PAUSE_PLACEMENT_ID = "pause";
        private const string SHOW_ON_START_PLACEMENT_ID = "mainMenu";

        /// <summary>
        /// Gold added by AddGoldCallback for one fully watched video.
        /// </summary>
        private const int AD_REWARD = 5;

        private bool _ignoreADAfterPause;
        private bool _ignoreADAfterRateUs;

        private DateTime _pauseTime;

        private readonly List<RewardType> _proExceptions = new List<RewardType>();

        /// <summary>
        /// Raised after a rewarded video's effect has been applied, carrying the reward type so
        /// listeners can react to it.
        /// </summary>
        public event Action<RewardType> OnRewardRecieved;

        /// <summary>
        /// Initializes only where Advertisement.isSupported is true, using GAME_ID; the second log
        /// reports whether initialization has already taken effect at that point.
        /// </summary>
        private void Start()
        {
            if (Advertisement.isSupported)
            {
                Debug.LogFormat("Advertisement initialized to: {0}. Test mode is {1}", GAME_ID, TEST_MODE);

                Advertisement.Initialize(GAME_ID, TEST_MODE);
                Debug.LogFormat("Advertisement initialized {0} for {1}", Advertisement.isInitialized, Advertisement.gameId);
            }

        }

        /// <summary>
        /// Returns early when the disable_ads product is owned; otherwise shows the placement only
        /// if the SDK reports it ready, so an ad that has not loaded yet is skipped with no retry.
        /// </summary>
        public void ShowSkipableAds(string placementID)
        {
            Debug.Log("ShowSkipableAds for : " + placementID);

            if (UM_InAppPurchaseManager.Client.IsProductPurchased(DISABLE_ADS_PRODUCT_KEY))
            {
                Debug.Log("No ads because purchased: " + DISABLE_ADS_PRODUCT_KEY);
                return;
            }

            Debug.Log("Advertisement is ready for " + placementID + " " + Advertisement.IsReady(placementID));
            if (Advertisement.IsReady(placementID))
            {
                Advertisement.Show(placementID);
            }
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps a disabled service from reacting
        /// to Verify.OnJsonLoaded.
        /// </summary>
        private void OnEnable()
        {
            Verify.OnJsonLoaded += VerifyJsonLoadedHandler;
        }

        private void OnDisable()
        {
            Verify.OnJsonLoaded -= VerifyJsonLoadedHandler;
        }

        /// <summary>
        /// Shows the main menu placement whether or not the load succeeded; isSuccess is not
        /// consulted.
        /// </summary>
        private void VerifyJsonLoadedHandler(bool isSuccess)
        {
            ShowSkipableAds(SHOW_ON_START_PLACEMENT_ID);
        }

        private float GetRandomPauseTime()
        {
            float minPauseTime = 5f;
            float maxPauseTime = 15f;

            return UnityEngine.Random.Range(minPauseTime, maxPauseTime);
        }

        public void SetIgnoreADAfterRateUs(bool state)

        {
            _ignoreADAfterRateUs = state;
        }

        public void SetIgnoreADAfterPause(bool state)
        {
            _ignoreADAfterPause = state;
        }

        /// <summary>
        /// Unity calls this with false when the app comes back from a pause, so each resume
        /// attempts a pause-placement ad under the same purchase and readiness checks.
        /// </summary>
        private void OnApplicationPause(bool isPaused)
        {
            if (isPaused == false)
            {
                ShowSkipableAds(PAUSE_PLACEMENT_ID);
            }
        }

        /// <summary>
        /// Overload that derives the result handler from the reward type through GetCallback.
        /// </summary>
        public void ShowRewardedVideo(RewardType type, string placementID)
        {
            ShowRewardedVideo(type, placementID, GetCallback(type));
        }

        /// <summary>
        /// When the placement is not ready nothing is shown and callBack never runs, so no reward
        /// is granted; a null callBack shows the ad with nothing handling its result.
        /// </summary>
        public void ShowRewardedVideo(RewardType type, string placementID, Action<ShowResult> callBack)
        {
            Debug.Log("Try ShowRewardedVideo for : " + placementID);
            if (Advertisement.IsReady(placementID))
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = callBack;
               
                Advertisement.Show(placementID, options);
            }
        }

        /// <summary>
        /// Maps each RewardType to its handler; a type not listed here yields null.
        /// </summary>
        public Action<ShowResult> GetCallback(RewardType typeID)
        {
            switch (typeID)
            {
                case RewardType.NONE:
                    return NoneCallback;
                case RewardType.ADD_GOLD:
                    return AddGoldCallback;
                case RewardType.HEAL_UP:
                    return HealUpCallback;
                case RewardType.SKIP_CRAFT:
                    return SkipCraftCallback;
                case RewardType.ADD_RESOURCES:
                    return AddResCallback;
                case RewardType.PLAYER_RESPAWN:
                    return RespCallback;
                case RewardType.PET_FOX:
                    return PetFoxCallback;
            }

            return null;

        }

        /// <summary>
        /// Each handler below returns on Skipped or Failed results, so only a video watched to the
        /// end grants its reward and raises the event.
        /// </summary>
        private void NoneCallback(ShowResult result)
        {
            if (result != ShowResult.Finished)
                return;
            Debug.Log("Null Reward");
        }

        private void AddGoldCallback(ShowResult result)
        {
            if (result != ShowResult.Finished)
                return;
            Debug.Log("AddGold");
            Wallet.Instance.AddGold(AD_REWARD);
            RaiseOnRewardRecieved(RewardType.ADD_GOLD);
        }

        private void HealUpCallback(ShowResult result)
        {
            if (result != ShowResult.Finished)
                return;
            Debug.Log("HEAL_UP");
            PlayerStats.instance.HealUp();
            RaiseOnRewardRecieved(RewardType.HEAL_UP);
        }

        private void SkipCraftCallback(ShowResult result)
        {
            if (result != ShowResult.Finished)
                return;
            Debug.Log("SKIP_CRAFT");
            CraftManager.instance.Skip();
            // Both craft rewards also show a SimpleBanner after changing the craft state.
            SimpleBanner.Instance.Show();
            RaiseOnRewardRecieved(RewardType.SKIP_CRAFT);
        }

        private void AddResCallback(ShowResult result)
        {
            if (result != ShowResult.Finished)
                return;
            Debug.Log("ADD_RESOURCES");
            CraftManager.instance.AddNessesaryItems();
            SimpleBanner.Instance.Show();
            RaiseOnRewardRecieved(RewardType.ADD_RESOURCES);
        }

        private void RespCallback(ShowResult result)
        {
            if (result != ShowResult.Finished)
                return;
            Debug.Log("PLAYER_RESPAWN");
            // Stats and position are reset before SaveController.GameOver(false) runs, and
            // listeners are notified last.
            PlayerStats.instance.SetDefaultStats();
            PlayerStats.instance.SetDefaultPosition();
            SaveController.instance.GameOver(false);
            RaiseOnRewardRecieved(RewardType.PLAYER_RESPAWN);
        }

        private void PetFoxCallback(ShowResult result)
        {
            if (result != ShowResult.Finished)
                return;
            // Grants nothing itself; only the event is raised, leaving the pet reward to
            // subscribers.
            Debug.Log("Pet delegate not exist");
            RaiseOnRewardRecieved(RewardType.PET_FOX);
        }

        private void RaiseOnRewardRecieved(RewardType type)
        {
            // The null check avoids an exception when no listener is attached.
            if (OnRewardRecieved != null)
            {
                OnRewardRecieved(type);
            }
        }
    }

}
