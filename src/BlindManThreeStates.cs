namespace PokerNight
{
    public partial class BlindManThree
    {
        /// <summary>
        /// Steps of the hand in NextState order; values run from 0 as currentState does.
        /// </summary>
        enum States { ANTE, DEAL_1_DOWN, DEAL_2_UP, BET_1, DEAL_3_DOWN, BET_2, SHOWDOWN, END }
    }
}
