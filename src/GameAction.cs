/*
 * Player actions, from waiting and the betting moves to five consecutively numbered discard
 * actions after CALL.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum GameAction
    {
        NO_ACTION,
        WAITING,
        CHECK,
        BET,
        RAISE,
        ALL_IN,
        BRING_IN,
        FOLD,
        CALL,
        DISCARD_0,
        DISCARD_1,
        DISCARD_2,
        DISCARD_3,
        DISCARD_4
    };
}
