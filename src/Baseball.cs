/*
 * Seven-card stud variant that sets all threes and nines as wild and reacts to cards dealt face
 * up. Two constructor flags decide whether a seven dealt up puts that player out, and whether a
 * four dealt up earns an extra card. At most three extra cards are dealt.
 */
namespace PokerNight
{
    public class Baseball : SevenCardStud
    {
        private bool sevenUpOut;
        private bool fourUpExtra;
        /// <summary>
        /// Counts the extra cards dealt for up fours; once it reaches three, later up fours deal
        /// nothing more.
        /// </summary>
        private int extraCards;

        public Baseball(GameInterface newParent, bool newOut, bool newExtra,
            params Card[] wilds)
            : base(newParent, wilds)
        {
            sevenUpOut = newOut;
            fourUpExtra = newExtra;
            extraCards = 0;

            // Runs after the base constructor and names the threes and nines of every suit as the
            // wild cards.
            parent.SetWilds(new Card(Suit.SUIT_CLUB, Rank.RANK_THREE),
                new Card(Suit.SUIT_DIAMOND, Rank.RANK_THREE),
                new Card(Suit.SUIT_HEART, Rank.RANK_THREE),
                new Card(Suit.SUIT_SPADE, Rank.RANK_THREE),
                new Card(Suit.SUIT_CLUB, Rank.RANK_NINE),
                new Card(Suit.SUIT_DIAMOND, Rank.RANK_NINE),
                new Card(Suit.SUIT_HEART, Rank.RANK_NINE),
                new Card(Suit.SUIT_SPADE, Rank.RANK_NINE));
        }

        public override void CardDealt(Player player, Card dealtCard)
        {
            if (dealtCard.visibility == Visibility.UP)
            {
                if (dealtCard.cardRank == Rank.RANK_SEVEN && sevenUpOut)
                {
                    parent.PlayerOut(player);
                }

                if (dealtCard.cardRank == Rank.RANK_FOUR && fourUpExtra &&
                    extraCards != 3)
                {
                    parent.DealExtra(player);
                    extraCards++;
                }
            }
        }
    }
}
