/*
 * Version tags: VERSION_1 has value zero and FUTURE_VERSION has value one.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum NSVersion
    {
        VERSION_1,
        FUTURE_VERSION
    };
}
