/*
 * Two timer conditions: GAME_END is zero and STOPPED is one.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum TimerState
    {
        GAME_END,
        STOPPED
    };
}
