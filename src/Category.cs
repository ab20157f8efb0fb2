/*
 * Groups poker game types into ten fixed lists, held in one static jagged array that is filled
 * once when the class is first used. Rows overlap, so the same game can appear in several rows,
 * and callers pick a row by its index.
 */
namespace PokerNight
{
    public static class Category {
        /// <summary>
        /// Row index selects a group. Every slot from 0 to 9 is assigned, so no row is null after
        /// setup. Callers share these same array instances, so a change made through one reference
        /// is seen by all.
        /// </summary>
        public static GameType[][] ENTRIES;
        /// <summary>
        /// C# runs this static constructor once, before the first access to ENTRIES, so readers
        /// never see the array before it is filled.
        /// </summary>
        static Category(){
            ENTRIES = new GameType[10][];
            // Row 0 has ten entries. PLAY_ALL appears only here and in row 9.
            ENTRIES[0] = new GameType[]{
                GameType.PLAY_ALL,
                GameType.FIVE_CARD_DRAW,
                GameType.FIVE_CARD_STUD_BLIND,
                GameType.FIVE_HI_LO,
                GameType.SPIT,
                GameType.BLIND_MAN_FIVE,
                GameType.LOWBALL_FIVE,
                GameType.TRIPLE_DRAW_LOWBALL,
                GameType.SINGLE_DRAW_LOWBALL,
                GameType.MINI_PAI_GOW_POKER
            };
            ENTRIES[1] = new GameType[]{
                GameType.SEVEN_CARD_STUD,
                GameType.SEVEN_HI_LO,
                GameType.CHICAGO,
                GameType.BASEBALL,
                GameType.FOLLOW_THE_QUEEN,
                GameType.BLIND_MAN_SEVEN,
                GameType.LOWBALL_SEVEN,
                GameType.RAZZ,
                GameType.PAI_GOW_POKER
            };
            ENTRIES[2] = new GameType[]{
                GameType.THREE_CARD_STUD,
                GameType.BLIND_MAN_THREE,
                GameType.LOWBALL_THREE
            };
            ENTRIES[3] = new GameType[]{
                GameType.TEXAS_HOLDEM,
                GameType.OMAHA,
                GameType.OMAHA_HI_LO,
                GameType.PINEAPPLE,
                GameType.CRAZY_PINEAPPLE,
                GameType.CINCINNATI,
                GameType.TEXAS_BLUFF,
                GameType.WILDCAT
            };
            // Row 5 is assigned before row 4. Each slot is set on its own, so the order of these
            // assignments does not change the result.
            ENTRIES[5] = new GameType[]{
                GameType.FIVE_CARD_DRAW,
                GameType.SPIT,
                GameType.TRIPLE_DRAW_LOWBALL,
                GameType.SINGLE_DRAW_LOWBALL,
                GameType.WILDCAT,
                GameType.BADUGI,
            };
            ENTRIES[4] = new GameType[]{
                GameType.FIVE_HI_LO,  
                GameType.SEVEN_HI_LO,
                GameType.OMAHA_HI_LO
            };
            ENTRIES[6] = new GameType[]{
                GameType.LOWBALL_THREE,
                GameType.LOWBALL_FIVE,
                GameType.LOWBALL_SEVEN,
            };
            ENTRIES[7] = new GameType[]{
                GameType.BLIND_MAN_THREE,
                GameType.BLIND_MAN_FIVE,
                GameType.BLIND_MAN_SEVEN,
                GameType.TEXAS_BLUFF
            };
            // A game may appear in several rows. For example, TEXAS_BLUFF is in rows 3, 7, 8 and
            // 9, and WILDCAT is in rows 3, 5, 8 and 9.
            ENTRIES[8] = new GameType[]{
                GameType.BADUGI,
                GameType.PAI_GOW_POKER,
                GameType.MINI_PAI_GOW_POKER,
                GameType.TEXAS_BLUFF,
                GameType.WILDCAT
            };
            // Row 9 holds 32 entries and contains every game from rows 0 to 8. MISSISSIPPI appears
            // in no other row, so it can only be reached through this row.
            ENTRIES[9] = new GameType[]{
                GameType.PLAY_ALL,  
                
                GameType.FIVE_CARD_DRAW,
                GameType.FIVE_CARD_STUD_BLIND,
                GameType.FIVE_HI_LO,
                GameType.SPIT,
                GameType.SEVEN_CARD_STUD,
                GameType.SEVEN_HI_LO,
                GameType.CHICAGO,
                GameType.RAZZ,
                GameType.BASEBALL,
                GameType.FOLLOW_THE_QUEEN,
                GameType.MISSISSIPPI,
                GameType.TEXAS_HOLDEM,
                GameType.OMAHA,
                GameType.OMAHA_HI_LO,
                GameType.PINEAPPLE,
                GameType.CRAZY_PINEAPPLE,
                GameType.CINCINNATI,
                GameType.WILDCAT,
                GameType.THREE_CARD_STUD,
                GameType.PAI_GOW_POKER,
                GameType.MINI_PAI_GOW_POKER,
                GameType.BLIND_MAN_THREE,
                GameType.BLIND_MAN_FIVE,
                GameType.BLIND_MAN_SEVEN,
                GameType.TEXAS_BLUFF,
                GameType.LOWBALL_THREE,
                GameType.LOWBALL_FIVE,
                GameType.LOWBALL_SEVEN,
                GameType.SINGLE_DRAW_LOWBALL,
                GameType.TRIPLE_DRAW_LOWBALL,
                GameType.BADUGI
            };
        }
    }
}
