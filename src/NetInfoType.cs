/*
 * Labels for network information items, covering players, betting actions, dealing, discards,
 * antes, spit cards and indexes.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum NetInfoType
    {
        NEW_PLAYER,
        SELECT,
        SYNC,
        CALL,
        RAISE,
        ALL_IN,
        FOLD,
        DEAL,
        DISCARD,
        ANTE,
        SPIT,
        AVATAR,
        INDEX,
        DEAL_ALL
    };
}
