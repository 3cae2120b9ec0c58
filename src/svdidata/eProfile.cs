/*
 * Profile kinds are numbered from zero in declaration order: TRA_PROFILE_G1_ON_LOCK is 0 and
 * HOLOSYS_PROFILE is 5.
 */
namespace svdidata
{
    /// <summary>
    /// Profile kinds.
    /// </summary>
    internal enum eProfile
    {
        TRA_PROFILE_G1_ON_LOCK,
        TRA_PROFILE_G2_ON_LOCK,
        TRA_PROFILE_G2_LOCK_PRIO,
        CARD_ACCESS_PROFILE,
        GROUP_PROFILE,
        HOLOSYS_PROFILE,
    }
}
