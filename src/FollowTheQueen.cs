namespace PokerNight
{
    /// <summary>
    /// Seven card stud with queens wild. The card dealt up after an up queen makes its rank wild
    /// too, until the next up queen; a queen as the last up card leaves only queens wild.
    /// </summary>
    public class FollowTheQueen : SevenCardStud
    {
        // set when the last up card was a queen, so the next up card picks the wild rank
        private bool follow;

        public FollowTheQueen(GameInterface newParent, params Card[] wilds)
            : base(newParent, wilds)
        {
            follow = false;
            parent.SetWilds(Constants.WILD_CARDS[(int)Wild.QUEENS]);
        }

        public override void CardDealt(Player player, Card dealtCard)
        {
            if (dealtCard.visibility == Visibility.UP)
            {
                Card[] queens = Constants.WILD_CARDS[(int)Wild.QUEENS];
                if (dealtCard.cardRank == Rank.RANK_QUEEN)
                {
                    follow = true;
                    parent.SetWilds(queens);
                }
                else if (follow)
                {
                    follow = false;
                    parent.SetWilds(queens[0], queens[1], queens[2], queens[3],
                        new Card(Suit.SUIT_CLUB, dealtCard.cardRank),
                        new Card(Suit.SUIT_DIAMOND, dealtCard.cardRank),
                        new Card(Suit.SUIT_HEART, dealtCard.cardRank),
                        new Card(Suit.SUIT_SPADE, dealtCard.cardRank));
                }
            }
        }
    }
}
