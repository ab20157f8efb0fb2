namespace PokerNight
{
    public partial class SevenCardHiLo
    {
        /// <summary>
        /// Steps of the hand in NextState order; values run from 0 as currentState does.
        /// </summary>
        enum States
        {
            ANTE, DEAL_1_DOWN, DEAL_2_DOWN, DEAL_3_UP, BET_1, DEAL_4_UP, BET_2, DEAL_5_UP, BET_3,
            DEAL_6_UP, BET_4, DEAL_7_DOWN, BET_5, SHOWDOWN, END
        }
    }
}
