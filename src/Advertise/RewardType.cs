namespace Advertise
{
    /// <summary>
    /// Order matters: AdButton.ShowRewarded casts a UI event's int to it.
    /// </summary>
    public enum RewardType
    {
        NONE,
        ADD_GOLD,
        HEAL_UP,
        SKIP_CRAFT,
        ADD_RESOURCES,
        PLAYER_RESPAWN,
        PET_FOX
    }
}
