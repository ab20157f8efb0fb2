namespace PokerNight
{
    /// <summary>
    /// The 2-card Pai Gow hand. PaiGowFiveCardHand already ranks two cards as a pair or a high
    /// card with the joker counted as an ace.
    /// </summary>
    public class PaiGowTwoCardHand : PaiGowFiveCardHand
    {
        public PaiGowTwoCardHand(byte newID): base(newID)
        {
        }
    }
}
