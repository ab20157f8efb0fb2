/*
 * Central store of the game's on-screen text: fixed messages, label and description arrays indexed
 * by the numeric values of game enums, and a plain list of game choices. Field initializers
 * allocate each array at a fixed size, then the static constructor fills slots by casting an enum
 * value to int, so a label is read as, for example, GAME[(int)GameType.RAZZ]. Longer texts are
 * wrapped by hand with \n and begin each line with a space. Every field is public, static and
 * writable.
 */
using System;

namespace PokerNight
{
    public static class Text
    {
        /// <summary>
        /// Short one-line labels, with no wrapping and no leading space, unlike the longer messages
        /// below.
        /// </summary>
        public static string PURCHASE_1 = "Purchase Poker Night";
        public static string PURCHASE_2 = "Exit the game.";
        /// <summary>
        /// These two texts match what Baseball.CardDealt does with a seven dealt up: nothing when
        /// its sevenUpOut flag is off, and the player out when it is on.
        /// </summary>
        public static string BASEBALL_SAFE = "7-up is safe";
        public static string BASEBALL_OUT = "7-up is out";
        /// <summary>
        /// Credit and notice lines stored as written; nothing in this class formats or checks them.
        /// </summary>
        public static string WEBSITE = "http://www.symevan.example";
        public static string COPYRIGHT = "© 2010 SymeVan Games";
        public static string RESERVED = "All Rights Reserved";
        public static string MUSIC_1 = "Music by Dana Reed";
        public static string MUSIC_2 = "dana.reed@mail.example";
        public static string MUSIC_3 = "Used with permission";
        /// <summary>
        /// Each line of this message starts with a space and ends at a \n, the same wrapping used
        /// by RULES and the description arrays; keep that form when editing.
        /// </summary>
        public static string GAMEOVER = " You do not have the minimum amount of\n chips to continue playing.";
        /// <summary>
        /// The text promises the player joins after the current hand; the string only describes
        /// that behaviour and does not cause it.
        /// </summary>
        public static string WAITING = " Hand in progress.\n\n You will automatically join the game when\n the current hand is over.";
        /// <summary>
        /// The game count quoted here is written by hand and is not computed from GAME, which has
        /// 32 slots.
        /// </summary>
        public static string PURCHASE = " Purchase the full version of Poker Night to\n unlock all 30+ games, pot and spread limit\n options, higher stakes, additional game types\n and Xbox Live network multiplayer!";
        /// <summary>
        /// Sized for 32 game types; an index from GameType at 32 or above throws
        /// IndexOutOfRangeException when the static constructor runs.
        /// </summary>
        public static string[] GAME = new string[32];
        /// <summary>
        /// Parallel to GAME and indexed by the same GameType values, so the two arrays must grow
        /// together.
        /// </summary>
        public static string[] RULES = new string[32];
        /// <summary>
        /// Needs one slot per GameAction value used below; the highest value assigned must be 13
        /// or less.
        /// </summary>
        public static string[] ACTION = new string[14];
        /// <summary>
        /// Indexed by Wild; sixteen slots cover the sixteen labels set in the constructor.
        /// </summary>
        public static string[] WILD = new string[16];
        /// <summary>
        /// Indexed by NSLimitType; the constructor sets four entries, one for each slot.
        /// </summary>
        public static string[] STRUCTURE = new string[4];
        /// <summary>
        /// Holds both ordinary poker hand names and Badugi hand names, indexed by HandType. The
        /// constructor sets fifteen entries, eleven poker and four Badugi, which fills every slot
        /// if those values run from 0 to 14.
        /// </summary>
        public static string[] HAND = new string[15];

        /// <summary>
        /// Parallel to HAND: the same HandType index gives a hand's name there and its explanation
        /// here, so both arrays need the same size and the same filled values.
        /// </summary>
        public static string[] HAND_DESCRIPTION = new string[15];
        /// <summary>
        /// Glossary titles indexed by Basic; eighteen entries are set below, matching the eighteen
        /// slots.
        /// </summary>
        public static string[] BASICS = new string[18];
        /// <summary>
        /// Parallel to BASICS by Basic value, holding the matching explanation for each title.
        /// </summary>
        public static string[] BASICS_DESCRIPTION = new string[18];

        /// <summary>
        /// These have no initializer and no assignment in the static constructor, so they read as
        /// null until other code sets them.
        /// </summary>
        public static string[] CONTROLS;
        public static string[] CONTROLS_DESCRIPTION;
        /// <summary>
        /// Plain ordered list of choices, not indexed by GameType; the positions here need not
        /// match the GAME array.
        /// </summary>
        public static string[] GAME_CHOICE = new string []
        {
            "Dealer Choice", "Texas Hold'em", "5 Card Stud", "7 Card Stud",
            "Omaha Hold'em", "Omaha Hi-Lo", "Razz", "Badugi",
            "H.O.R.S.E.", "H.O.S.E.", "R.O.S.E.", "B.R.O.",
            "Antes Only", "Blinds Only", "Hi-Lo Only"
        };

        /// <summary>
        /// Runs once, before Text is first used. The field initializers above run first, so every
        /// array already exists here. An index outside any array throws here and leaves the whole
        /// type unusable, with later accesses raising TypeInitializationException.
        /// </summary>
        static Text()
        {
            // Each line writes by its GameType value, so the order of these lines does not matter.
            // The 32 assignments match the 32 slots; two values sharing one number would leave
            // only the later name.
            GAME[(int)GameType.FIVE_CARD_STUD] = "5 Card Stud";
            GAME[(int)GameType.FIVE_CARD_DRAW] = "5 Card Draw";
            GAME[(int)GameType.FIVE_CARD_STUD_BLIND] = "5 Card Stud (Down)";
            GAME[(int)GameType.FIVE_HI_LO] = "5 Card Hi-Lo";
            GAME[(int)GameType.SPIT] = "Spit";
            GAME[(int)GameType.SEVEN_CARD_STUD] = "7 Card Stud";
            GAME[(int)GameType.SEVEN_HI_LO] = "7 Card Hi-Lo";
            GAME[(int)GameType.CHICAGO] = "Chicago";
            GAME[(int)GameType.RAZZ] = "Razz";
            GAME[(int)GameType.BASEBALL] = "Baseball";
            GAME[(int)GameType.FOLLOW_THE_QUEEN] = "Follow the Queen";
            GAME[(int)GameType.MISSISSIPPI] = "Mississippi";
            GAME[(int)GameType.TEXAS_HOLDEM] = "Texas Hold'em";
            GAME[(int)GameType.OMAHA] = "Omaha Hold'em";
            GAME[(int)GameType.OMAHA_HI_LO] = "Omaha Hi-Lo";
            GAME[(int)GameType.PINEAPPLE] = "Pineapple";
            GAME[(int)GameType.CRAZY_PINEAPPLE] = "Crazy Pineapple";
            GAME[(int)GameType.CINCINNATI] = "Cincinnati";
            GAME[(int)GameType.WILDCAT] = "Wildcat";
            GAME[(int)GameType.THREE_CARD_STUD] = "3 Card Stud";
            GAME[(int)GameType.PAI_GOW_POKER] = "Pai Gow Poker";
            GAME[(int)GameType.MINI_PAI_GOW_POKER] = "Mini Pai Gow Poker";
            GAME[(int)GameType.BLIND_MAN_THREE] = "3 Card Blind Man";
            GAME[(int)GameType.BLIND_MAN_FIVE] = "5 Card Blind Man";
            GAME[(int)GameType.BLIND_MAN_SEVEN] = "7 Card Blind Man";
            GAME[(int)GameType.TEXAS_BLUFF] = "Texas Bluff";
            GAME[(int)GameType.LOWBALL_THREE] = "3 Card Lowball";
            GAME[(int)GameType.LOWBALL_FIVE] = "5 Card Lowball";
            GAME[(int)GameType.LOWBALL_SEVEN] = "7 Card Lowball";
            GAME[(int)GameType.SINGLE_DRAW_LOWBALL] = "Single Draw Lowball";
            GAME[(int)GameType.TRIPLE_DRAW_LOWBALL] = "Triple Draw Lowball";
            GAME[(int)GameType.BADUGI] = "Badugi";

            // Many rule texts begin with a '(See ...)' reference to another game. Those references
            // are plain text, not linked to GAME, and their wording can differ from it, as with
            // '5-Card Stud' against '5 Card Stud'. This entry is the base text for the 5-card
            // hi-lo, blind man and lowball entries.
            RULES[(int)GameType.FIVE_CARD_STUD] = 
                " Players are dealt one card down and one\n card up. The player with the lowest up card\n begins the first betting round. A 3rd, 4th\n and 5th card are then dealt up, each followed\n by a betting round with the highest up hand\n betting first. The best hand wins.";
            RULES[(int)GameType.FIVE_CARD_DRAW] = 
                " Players are dealt five cards down. The player\n left of the dealer begins the first betting\n round. Players may then discard and draw\n up to three cards. The player left of the\n dealer begins the final betting round. The\n best hand wins.";
            RULES[(int)GameType.FIVE_CARD_STUD_BLIND] = 
                " Players are dealt three cards down. The\n player left of the dealer begins the first\n betting round. A 4th and 5th card are\n then dealt down. The player left of the\n dealer begins the final betting round. The\n best hand wins.";
            // The low qualifier written here, 10 or lower, differs from the 8 or lower in the
            // seven-card and Omaha hi-lo texts. Only the text states it; nothing in this class
            // checks a hand against it.
            RULES[(int)GameType.FIVE_HI_LO] =
                " (See 5-Card Stud). The best poker hand wins\n at least half of the pot. The lowest 'Ace-Five'\n poker hand wins the other half of the pot if\n it qualifies with a high card of 10 or lower.\n Otherwise, the best hand takes the full pot.";
            // Names the A button directly; nothing here ties the text to an input mapping, so a
            // control change means editing this string by hand.
            RULES[(int)GameType.SPIT] =
                " (See 5-Card Draw). Players are dealt four\n cards down instead of five. While dealing,\n any player may call 'Spit' by pressing the A\n button to deal a community card. Otherwise,\n the community card is dealt last. The\n community card is wild and shared by all\n players.";
            // Base text referred to by Seven Card Hi-Lo, Chicago, Razz, Baseball, Follow the
            // Queen, Mississippi, 7 Card Blind Man and 7 Card Lowball, so a change here also
            // changes what those entries mean.
            RULES[(int)GameType.SEVEN_CARD_STUD] = 
                " Players are dealt two cards down and one\n card up. The player with the lowest up card\n begins the first betting round. A 4th, 5th\n and 6th card are then dealt up and a 7th\n card is dealt down, each followed by a\n betting round with the highest up hand\n betting first. The best hand wins.";
            // Describes the hand that SevenCardHiLo.NextState steps through, which ends in a
            // ShowdownType.HI_LO showdown.
            RULES[(int)GameType.SEVEN_HI_LO] = 
                " (See 7-Card Stud). The best poker hand wins\n at least half of the pot. The lowest 'Ace-Five'\n poker hand wins the other half of the pot if\n it qualifies with a high card of 8 or lower.\n Otherwise, the best hand takes the full pot.";
            RULES[(int)GameType.CHICAGO] = 
                " (See 7-Card Stud). The best poker hand wins\n at least half of the pot. The player with the\n highest spade down card wins the other half\n of the pot. If no player has a spade down,\n the best hand takes the full pot.";
            RULES[(int)GameType.RAZZ] = 
                " (See 7-Card Stud) The player with the\n highest up card begins the first betting\n round. The player with the lowest up hand\n begins the remaining betting rounds. The\n lowest 'Ace-Five' hand wins.";
            // Matches Baseball: the threes and nines passed to SetWilds, an extra card for an up
            // four with at most three extra cards, and the optional seven-up removal controlled by
            // sevenUpOut.
            RULES[(int)GameType.BASEBALL] =
                " (See 7-Card Stud). 3's and 9's are wild. If a\n 4 is dealt up to a player, that player receives\n an extra card down, unless it is the 4th 4\n dealt up.\n \n [Optional] If a 7 is dealt up, that player is\n thrown out of the hand.";
            RULES[(int)GameType.FOLLOW_THE_QUEEN] = 
                " (See 7-Card Stud). Queens are wild. If a\n Queen is dealt up, then Queens and the next\n card dealt up are wild (previous cards are no\n longer wild). If a Queen is the last card dealt\n up, then only Queens are wild.";
            RULES[(int)GameType.MISSISSIPPI] = 
                " (See 7-Card Stud) The 4th and 5th cards are\n dealt before the second betting round. The\n 7th card is dealt up.";
            // Base text for Omaha, Pineapple, Crazy Pineapple, Wildcat and Texas Bluff, which
            // start with '(See Texas Hold'em)' and list only their differences.
            RULES[(int)GameType.TEXAS_HOLDEM] = 
                " Players are dealt two cards down. The player\n left of the big blind begins the first betting\n round. Five community cards are dealt. The\n player left of the dealer begins betting\n rounds after the 3rd, 4th and 5th\n community cards. The best hand wins.";
            RULES[(int)GameType.OMAHA] = 
                " (See Texas Hold'em) Players are dealt four\n cards down instead of two. Players must use\n exactly two of their down cards in their final\n hand.";
            RULES[(int)GameType.OMAHA_HI_LO] = 
                " (See Omaha Hold'em) The best poker hand\n wins at least half of the pot. The lowest\n 'Ace-Five' poker hand wins the other half of\n the pot if it qualifies with a high card of 8\n or lower. Otherwise, the best hand takes the\n full pot. Players may use different down\n cards in their Hi and Lo hands.";
            RULES[(int)GameType.PINEAPPLE] = 
                " (See Texas Hold'em) Players are dealt three\n cards down instead of two. Players must\n discard one card after the first betting\n round.";
            RULES[(int)GameType.CRAZY_PINEAPPLE] =
                " (See Texas Hold'em) Players are dealt three\n cards down instead of two. Players must\n discard one of their down cards after the\n second betting round.";
            RULES[(int)GameType.CINCINNATI] = 
                " Players are dealt four cards down. The player\n left of the big blind begins the first betting\n round. Five community cards are dealt, each\n followed by a betting round with the player\n left of the dealer betting first. The best\n hand wins.";
            RULES[(int)GameType.WILDCAT] = 
                " (See Texas Hold'em) After the 5th community\n card has been dealt and the 4th betting\n round completed, players may discard and\n draw either one, both or none of their down\n cards. The player left of the dealer then\n begins a final betting round.";
            
            // Base text for 3 Card Blind Man and 3 Card Lowball.
            RULES[(int)GameType.THREE_CARD_STUD] = 
                " Players are dealt one card down and one\n card up. The player with the lowest up card\n begins the first betting round. A 3rd card is\n then dealt up, followed by a betting round\n with the highest up hand betting first. The\n best 3-card poker hand wins.";
            RULES[(int)GameType.PAI_GOW_POKER] = 
                " Players are dealt five cards down. The player\n left of the dealer begins the first betting\n round. Two more cards are dealt down. The\n player left of the dealer begins the final\n betting round. Hands are divided into a\n 2-card hand and a higher 5-card hand. The\n best 2-card and 5-card hands split the pot.";
            // Refers to Pai Gow Poker and changes only the hand sizes.
            RULES[(int)GameType.MINI_PAI_GOW_POKER] =
                " (See Pai Gow Poker) Players are dealt three\n cards down instead of five. Players must\n divide their hands into a 2-card hand and a\n higher 3-card hand. The best 2-card and\n 3-card hands split the pot.";
            // BlindManThree.NextState deals its hidden cards with Visibility.BLIND.
            RULES[(int)GameType.BLIND_MAN_THREE] =
                " (See 3-Card Stud) Cards dealt down are only\n visible to opponents, not the player they are\n dealt to.";
            RULES[(int)GameType.BLIND_MAN_FIVE] =
                " (See 5-Card Stud) Cards dealt down are only\n visible to opponents, not the player they are\n dealt to.";
            RULES[(int)GameType.BLIND_MAN_SEVEN] =
                " (See 7-Card Stud) Cards dealt down are only\n visible to opponents, not the player they are\n dealt to.";
            RULES[(int)GameType.TEXAS_BLUFF] =
                " (See Texas Hold'em) Cards dealt down are\n only visible to opponents, not the player they\n are dealt to.";
            // The three lowball stud entries share one pattern: the highest up card opens, the
            // lowest up hand leads later rounds, and the worst hand wins.
            RULES[(int)GameType.LOWBALL_THREE] =
                " (See 3-Card Stud) The player with the\n highest up card begins the first betting\n round. The player with the lowest up hand\n begins the remaining betting rounds. The\n worst 3-card poker hand wins.";
            RULES[(int)GameType.LOWBALL_FIVE] =
                " (See 5-Card Stud) The player with the\n highest up card begins the first betting\n round. The player with the lowest up hand\n begins the remaining betting rounds. The\n worst hand wins.";
            RULES[(int)GameType.LOWBALL_SEVEN] =
                " (See 7-Card Stud) The player with the\n highest up card begins the first betting\n round. The player with the lowest up hand\n begins the remaining betting rounds. The\n worst hand wins.";
            RULES[(int)GameType.SINGLE_DRAW_LOWBALL] =
                " Players are dealt five cards down. The player\n left of the dealer begins the first betting\n round. Players may then discard and draw\n any number of cards. The player left of the\n dealer begins the final betting round. The\n worst hand wins.";
            // Refers back to Single Draw Lowball and adds only the extra discard and bet rounds.
            RULES[(int)GameType.TRIPLE_DRAW_LOWBALL] =
                " (See Single Draw Lowball) Players discard\n and bet two additional times.";

            RULES[(int)GameType.BADUGI] =
                " Players are dealt four cards down. The player\n left of the big blind begins the first betting\n round. Players may then discard and draw any\n number of cards. The player left of the\n dealer begins the next betting round.\n Players discard and bet two additional times.\n The best Badugi hand wins.";

            // The first eleven names are ordinary poker hands, from High Card up to Five of a
            // Kind.
            HAND[(int)HandType.HIGH] = "High Card";
            HAND[(int)HandType.PAIR] = "Pair";
            HAND[(int)HandType.TWO_PAIR] = "Two Pair";
            HAND[(int)HandType.THREE] = "Three of a Kind";
            HAND[(int)HandType.STRAIGHT] = "Straight";
            HAND[(int)HandType.FLUSH] = "Flush";
            HAND[(int)HandType.FULL] = "Full House";
            HAND[(int)HandType.FOUR] = "Four of a Kind";
            HAND[(int)HandType.STRAIGHT_FLUSH] = "Straight Flush";
            HAND[(int)HandType.ROYAL] = "Royal Flush";
            HAND[(int)HandType.FIVE_OAK] = "Five of a Kind";

            // Badugi names share HAND with the poker names and are told apart only by their
            // HandType values.
            HAND[(int)HandType.ONE_CARD] = "One Card Badugi";
            HAND[(int)HandType.TWO_CARD] = "Two Card Badugi";
            HAND[(int)HandType.THREE_CARD] = "Three Card Badugi";
            HAND[(int)HandType.FOUR_CARD] = "Four Card Badugi";
            
            // Descriptions follow the same HandType values as the names above; the 'Ace-Five'
            // notes are repeated inside each text rather than stored once.
            HAND_DESCRIPTION[(int)HandType.HIGH] = 
                " Lowest hand in poker. Contains no pairs or\n straights and all of the cards are not the\n same suit.";
            HAND_DESCRIPTION[(int)HandType.PAIR] = 
                " Two cards with the same rank. Contains no\n straights and all of the cards are not the\n same suit.";
            HAND_DESCRIPTION[(int)HandType.TWO_PAIR] = 
                " Hand has two pairs. The pairs have different\n ranks. Contains no straights and all of the\n cards are not the same suit.";
            HAND_DESCRIPTION[(int)HandType.THREE] = 
                " Three cards with the same rank. Contains no\n straights and all of the cards are not the\n same suit.";
            HAND_DESCRIPTION[(int)HandType.STRAIGHT] = 
                " All of the cards in the hand are in order,\n with no missing or duplicate ranks, but do\n not have the same suit. Ace counts as high\n or low. 'Ace-Five' games do not count\n straights.";
            HAND_DESCRIPTION[(int)HandType.FLUSH] = 
                " All of the cards have the same suit, but are\n not in order. 'Ace-Five' games do not count\n flushes.";
            HAND_DESCRIPTION[(int)HandType.FULL] =
                " Hand has a three of a kind and a pair. The\n pair is a different rank than the three of a\n kind.";
            HAND_DESCRIPTION[(int)HandType.FOUR] = 
                " Four cards with the same rank.";
            HAND_DESCRIPTION[(int)HandType.STRAIGHT_FLUSH] = 
                " All of the cards in the hand are in order,\n with no missing or duplicate ranks, and have\n the same suit. Ace counts as high or low.\n 'Ace-Five' games do not count straight\n flushes.";
            HAND_DESCRIPTION[(int)HandType.ROYAL] = 
                " Ace high straight flush. 'Ace-Five' games do\n not count royal flushes.";
            HAND_DESCRIPTION[(int)HandType.FIVE_OAK] = 
                " Five cards with the same rank.";

            // Badugi descriptions run from the lowest hand, one card, to the highest, four cards.
            HAND_DESCRIPTION[(int)HandType.ONE_CARD] =
                " Lowest Badugi hand. After eliminating\n duplicate ranks and suits, the hand has only\n one card.";
            HAND_DESCRIPTION[(int)HandType.TWO_CARD] =
                " After eliminating duplicate ranks and suits,\n the hand has only two cards.";
            HAND_DESCRIPTION[(int)HandType.THREE_CARD] =
                " After eliminating duplicate ranks and suits,\n the hand has only three cards.";
            HAND_DESCRIPTION[(int)HandType.FOUR_CARD] =
                " Highest Badugi hand. The hand has no cards\n that match in rank or suit.";

            // Glossary titles; each has a matching explanation in BASICS_DESCRIPTION set with the
            // same Basic value.
            BASICS[(int)Basic.ANTE] = "Ante";
            BASICS[(int)Basic.BLIND] = "Blinds";
            BASICS[(int)Basic.CALL] = "Calling";
            BASICS[(int)Basic.CHECK] = "Checking";
            BASICS[(int)Basic.RAISE] = "Raising";
            BASICS[(int)Basic.FOLD] = "Folding";
            BASICS[(int)Basic.BRING_IN] = "Bring-In Bet";
            BASICS[(int)Basic.ALL_IN] = "All-In";
            BASICS[(int)Basic.RANK] = "Rank";
            BASICS[(int)Basic.SUIT] = "Suit";
            BASICS[(int)Basic.WILD_CARDS] = "Wild Cards";
            BASICS[(int)Basic.LIMIT] = "Limit";
            BASICS[(int)Basic.NO_LIMIT] = "No Limit";
            BASICS[(int)Basic.POT_LIMIT] = "Pot Limit";
            BASICS[(int)Basic.SPREAD_LIMIT] = "Spread Limit";
            BASICS[(int)Basic.ACE_FIVES] = "'Ace-Five' Hands";
            BASICS[(int)Basic.BADUGI] = "Badugi Hands";
            BASICS[(int)Basic.SIDE_POTS] = "Side Pots";

            BASICS_DESCRIPTION[(int)Basic.ANTE] =
                " A forced bet made by each player prior to\n starting a hand.";
            BASICS_DESCRIPTION[(int)Basic.BLIND] = 
                " A forced bet made by the two players (small\n and big blinds) left of the dealer prior to\n starting a hand.";
            BASICS_DESCRIPTION[(int)Basic.CALL] = 
                " Matching the current bet for the round.";
            BASICS_DESCRIPTION[(int)Basic.CHECK] = 
                " Choosing not to bet. May only be done at the\n beginning of a round or if no other player\n has made a bet.";
            BASICS_DESCRIPTION[(int)Basic.RAISE] = 
                " Placing a bet that is higher than any\n previous player's bet for the round.";
            BASICS_DESCRIPTION[(int)Basic.FOLD] = 
                " Discarding all cards and dropping out of the\n hand.";
            // This bring-in wording and ACTION's 'Bring-In' label are separate strings indexed by
            // different enums.
            BASICS_DESCRIPTION[(int)Basic.BRING_IN] =
                " A forced bet made by the worst hand to\n open a betting round.";
            BASICS_DESCRIPTION[(int)Basic.ALL_IN] = 
                " Putting the remaining chips into the pot or\n putting enough chips into the pot to force\n any remaining player to be all-in.";
            BASICS_DESCRIPTION[(int)Basic.RANK] = 
                " The 'number' of a card, which determines its\n ranking (2-10, Jack, Queen, King and Ace)\n compared to other cards.";
            BASICS_DESCRIPTION[(int)Basic.SUIT] = 
                " The 'type' of a card (Spade, Club, Heart and\n Diamond). All suits are ranked equally.";
            BASICS_DESCRIPTION[(int)Basic.WILD_CARDS] =
                " Wild cards match any card in the deck to\n make the best hand possible. Jokers (Pai\n Gow Poker only) count as Aces unless they\n can be used to complete a straight or flush.";
            // The limit texts state raise caps, three per round for limit and spread limit and
            // none for the others, as descriptions only; they hold no values used for betting.
            BASICS_DESCRIPTION[(int)Basic.LIMIT] =
                " Limit games have a set bet and raise\n amount. A maximum number of three raises\n can be made per betting round.";
            BASICS_DESCRIPTION[(int)Basic.NO_LIMIT] =
                " No limit games do not have a bet or raise\n limit. There is no maximum number of raises\n per betting round.";
            BASICS_DESCRIPTION[(int)Basic.POT_LIMIT] = 
                " Pot limit games have a bet and raise limit\n equal to the amount in the pot. There is no\n maximum number of raises per betting round.";
            BASICS_DESCRIPTION[(int)Basic.SPREAD_LIMIT] =
                " Spread limit games have a set bet and raise\n range. A maximum number of three raises\n can be made per betting round.";
            BASICS_DESCRIPTION[(int)Basic.ACE_FIVES] =
                " Hands which do not count straights, flushes\n or straight flushes.";
            BASICS_DESCRIPTION[(int)Basic.BADUGI] =
                " Badugi hands ignore cards which have the\n same rank or suit. The goal is to have the\n most 'unique' cards of the lowest rank. The\n best possible hand is Ace, 2, 3 and 4 of\n different suits.";
            BASICS_DESCRIPTION[(int)Basic.SIDE_POTS] = 
                " When one or more players have gone all-in\n and another player raises, the additional\n chips are placed into a new side pot. The\n all-in players do not participate in the new\n side pot.";

            // NO_ACTION maps to an empty string, giving a blank action label. DISCARD_0 reads
            // 'Stand', and DISCARD_1 to DISCARD_4 read 'Draw 1' to 'Draw 4', so the number drawn
            // matches the suffix of the enum name.
            ACTION[(int)GameAction.NO_ACTION] = "";
            ACTION[(int)GameAction.WAITING] = "Waiting";
            ACTION[(int)GameAction.CHECK] = "Check";
            ACTION[(int)GameAction.BET] = "Bet";
            ACTION[(int)GameAction.RAISE] = "Raise";
            ACTION[(int)GameAction.ALL_IN] = "All-In";
            ACTION[(int)GameAction.BRING_IN] = "Bring-In";
            ACTION[(int)GameAction.FOLD] = "Fold";
            ACTION[(int)GameAction.CALL] = "Call";
            ACTION[(int)GameAction.DISCARD_0] = "Stand";
            ACTION[(int)GameAction.DISCARD_1] = "Draw 1";
            ACTION[(int)GameAction.DISCARD_2] = "Draw 2";
            ACTION[(int)GameAction.DISCARD_3] = "Draw 3";
            ACTION[(int)GameAction.DISCARD_4] = "Draw 4";

            // Indexed by Wild; one label for each wild-card option, from none through aces,
            // including the single-card options.
            WILD[(int)Wild.NO_WILDS] = "No Wilds";
            WILD[(int)Wild.TWOS] = "2's Wild";
            WILD[(int)Wild.THREES] = "3's Wild";
            WILD[(int)Wild.FOURS] = "4's Wild";
            WILD[(int)Wild.FIVES] = "5's Wild";
            WILD[(int)Wild.SIXS] = "6's Wild";
            WILD[(int)Wild.SEVENS] = "7's Wild";
            WILD[(int)Wild.EIGHTS] = "8's Wild";
            WILD[(int)Wild.NINES] = "9's Wild";
            WILD[(int)Wild.TENS] = "10's Wild";
            WILD[(int)Wild.JACKS] = "Jacks Wild";
            WILD[(int)Wild.ONE_EYED_JACKS] = "1 Eyed Jacks Wild";
            WILD[(int)Wild.QUEENS] = "Queens Wild";
            WILD[(int)Wild.KINGS] = "Kings Wild";
            WILD[(int)Wild.SUICIDE_KING] = "Suicide King Wild";
            WILD[(int)Wild.ACES] = "Aces Wild";

            // Repeats four titles also held in BASICS, but indexed by NSLimitType instead of
            // Basic, so editing one array does not change the other.
            STRUCTURE[(int)NSLimitType.LIMIT] = "Limit";
            STRUCTURE[(int)NSLimitType.NO_LIMIT] = "No Limit";
            STRUCTURE[(int)NSLimitType.POT_LIMIT] = "Pot Limit";
            STRUCTURE[(int)NSLimitType.SPREAD_LIMIT] = "Spread Limit";
        }
    }
}
