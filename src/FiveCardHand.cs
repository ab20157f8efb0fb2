/*
 * Five-card hand whose ordering against another hand is delegated entirely to Compare.FiveCard,
 * which also receives the hand's current wild cards.
 */
namespace PokerNight
{
    public class FiveCardHand: BaseHand
    {
        //*********************************************************************
        public FiveCardHand(byte newID): base(newID)
        {}
        //*********************************************************************
        public override int CompareTo(BaseHand other)
        { return Compare.FiveCard(this, other, wilds); }
    }
}
