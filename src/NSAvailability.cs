/*
 * Session visibility choice: PUBLIC is zero and FRIENDS is one.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum NSAvailability
    {
        PUBLIC,
        FRIENDS
    }
}
