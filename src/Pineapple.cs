namespace PokerNight
{
	/// <summary>
	/// Pineapple variation: three down cards are dealt and one is discarded after the first betting round, followed by community cards.
	/// </summary>
	public class Pineapple : BaseGame
	{
		/// <summary>
		/// Constructor which passes parameters to base and sets wild cards.
		/// </summary>
		public Pineapple(GameInterface newParent, params Card[] wilds)
			: base(newParent)
		{
			parent.SetWilds(wilds);
			doneDiscarding = false;
		}

		/// <summary>
		/// State order for Pineapple.
		/// </summary>
		public override void NextState()
		{
			// The state is pre-incremented, so it must start at -1 for the ante to run first.
			// Values past 18 do nothing.
			switch(++currentState)
			{
			case 0:
				parent.Ante(AnteType.BLINDS); return;
			case 1:
				parent.Deal(Visibility.DOWN); return;
			case 2:
				parent.Deal(Visibility.DOWN); return;
			case 3:
				parent.Deal(Visibility.DOWN); return;
			case 4:
				parent.Bet(BetType.BLIND_LEFT, false); return;
			case 5:
				// The discard selects exactly one card, and it follows the first betting round.
				parent.PickCard(SelectionType.DISCARD, 1, 1);
				// This is set once the pick is requested, not when the player has actually chosen
				// a card.
				doneDiscarding = true;
				return;
			case 6:
				// Each community deal on the flop, turn and river is preceded by one burn.
				parent.BurnCard(); return;
			case 7:
				parent.DealCommunity(); return;
			case 8:
				parent.DealCommunity(); return;
			case 9:
				parent.DealCommunity(); return;
			case 10:
				parent.Bet(BetType.DEALER_LEFT, false); return;
			case 11:
				parent.BurnCard(); return;
			case 12:
				parent.DealCommunity(); return;
			case 13:
				parent.Bet(BetType.DEALER_LEFT, false); return;
			case 14:
				parent.BurnCard(); return;
			case 15:
				parent.DealCommunity(); return;
			case 16:
				parent.Bet(BetType.DEALER_LEFT, false); return;
			case 17:
				parent.Showdown(ShowdownType.HIGH); return;
			case 18:
				parent.HandOver(); return;
			}
		}
	}
}
