/*
 * Holds shared, mutable static positions as Vector3 values. Some are fixed when the type
 * initializes; the rest are built by SetAspectRatio. SetAspectRatio turns the aspect ratio it is
 * given into one horizontal offset. It adds that offset to the X of items that sit on the
 * positive-X side and subtracts it from items on the negative-X side, so the two groups move apart
 * as the screen widens. Until SetAspectRatio has run, the fields it fills are zero vectors and the
 * arrays it fills are null, so it must be called before any of them are read, and again whenever
 * the aspect ratio changes.
 */
using Microsoft.Xna.Framework;

namespace PokerNight {
    /// <summary>
    /// Defines item positions.
    /// </summary>
    static public class Layout {
        #region Fields

        /// <summary>
        /// Menu and title positions on this side of the region are fixed and never touched by
        /// SetAspectRatio, so they do not shift with the aspect ratio.
        /// </summary>
        static public Vector3 MENU_TITLE_POSITION = new Vector3(16.75f, -10, -22);
        static public Vector3 MENU_LOGO_POSITION = new Vector3(-17.5f, -18, -12.5f);
        static public Vector3 PRESS_START_POSITION = new Vector3(0, -10, 20);
        /// <summary>
        /// From here through PLAYER_CARD_POSITION_GUI, every field is left unset here and assigned
        /// only in SetAspectRatio. The single vectors read as (0,0,0) and the arrays read as null
        /// before that call.
        /// </summary>
        static public Vector3 GAME_POSITION;
        static public Vector3 WILD_POSITION;
        static public Vector3 GAME_WILD_POSITION;
        static public Vector3 BET_POSITION;
        static public Vector3 BET_TEXT_POSITION;
        static public Vector3 BET_BORDER_POSITION;
        static public Vector3 BUTTON_A_POSITION;
        static public Vector3 BUTTON_B_POSITION;
        static public Vector3 BUTTON_Y_POSITION;
        static public Vector3 BUTTON_UP_DOWN_POSITION;
        static public Vector3 BUTTON_LEFT_RIGHT_POSITION;
        static public Vector3 BUTTON_A_TEXT_POSITION;
        static public Vector3 BUTTON_A_DEAL_TEXT_POSITION;
        static public Vector3 BUTTON_B_TEXT_POSITION;
        static public Vector3 BUTTON_Y_TEXT_POSITION;
        static public Vector3 PAD_POSITION;
        static public Vector3 PADLOCK_GAME_POSITION;
        /// <summary>
        /// Four entries placed above, below, left of and right of PAD_POSITION, in that order; see
        /// SetAspectRatio for the offsets.
        /// </summary>
        static public Vector3[ ] PAD_TEXT_POSITION;
        static public Vector3[ ] CURSOR_POSITION;
        static public Vector3[ ] POT_BUTTON_POSITION;
        static public Vector3[ ] POT_POSITION;
        static public Vector3[ ] POT_BORDER_POSITION;
        static public Vector3[ ] PLAYER_BORDER_POSITION;
        static public Vector3[ ] PLAYER_ACTION_POSITION;
        static public Vector3[ ] PLAYER_BANKROLL_POSITION;
        static public Vector3[ ] PLAYER_GAMERTAG_POSITION;
        static public Vector3[ ] PLAYER_BUTTON_POSITION;
        static public Vector3[ ] PLAYER_BLIND_POSITION;
        /// <summary>
        /// Jagged array indexed first by player row (seven rows) and then by subpot slot (six per
        /// row).
        /// </summary>
        static public Vector3[][ ] PLAYER_SUBPOT_POSITION;
        static public Vector3[ ] PLAYER_RANK_POSITION;
        static public Vector3[ ] COMMUNITY_CARD_POSITION;
        /// <summary>
        /// Jagged array indexed by player row (seven) and then card slot (eleven); the slot X
        /// values match CURSOR_POSITION index for index.
        /// </summary>
        static public Vector3[ ][ ] PLAYER_CARD_POSITION_GUI;
        /// <summary>
        /// CANCEL_TEXT_POSITION and CANCEL_BUTTON_POSITION hold the same coordinates as
        /// PURCHASE_TEXT_POSITION and PURCHASE_BUTTON_POSITION, so items placed with both pairs
        /// overlap.
        /// </summary>
        static public Vector3 CANCEL_TEXT_POSITION = new Vector3(32, -45, 32.75f);
        static public Vector3 CANCEL_BUTTON_POSITION = new Vector3(16, -45, 32.5f);
        /// <summary>
        /// Six rows at X 18.5, stepping 4 along Z from -20 to 0. MENU_STAT_POSITION and the first
        /// two MENU_CREATE_POSITION entries reuse the first rows.
        /// </summary>
        static public Vector3[ ] MENU_POSITION = {
            new Vector3(18.5f, -18, -20),  new Vector3(18.5f,-18,-16), new Vector3(18.5f, -18, -12), 
            new Vector3(18.5f, -18, -8),  new Vector3(18.5f, -18, -4), new Vector3(18.5f, -18, 0)
        };
        /// <summary>
        /// These text positions share X 0 and Y 0.02, unlike the menu items at Y -18. They differ
        /// only in Z, from -10.5 for credits down the list to 9 for the last music line.
        /// </summary>
        static public Vector3 INSTRUCTION_POSITION = new Vector3(0, 0.02f, 0);
        static public Vector3 CREDITS_POSITION = new Vector3(0, 0.02f, -10.5f);
        static public Vector3 WEBSITE_POSITION = new Vector3(0, 0.02f, -3);
        static public Vector3 COPYRIGHT_POSITION = new Vector3(0, 0.02f, -1);
        static public Vector3 RESERVED_POSITION = new Vector3(0, 0.02f, 1);
        static public Vector3 MUSIC_1_POSITION = new Vector3(0, 0.02f, 5);
        static public Vector3 MUSIC_2_POSITION = new Vector3(0, 0.02f, 7);
        static public Vector3 MUSIC_3_POSITION = new Vector3(0, 0.02f, 9);
        static public Vector3 GAME_RULES_POSITION = new Vector3(0, -18, 12);
        static public Vector3 SKY_POSITION = new Vector3(0, 0, 0);
        /// <summary>
        /// Eight rows stepping 3 along Z from 4.5 to 25.5. Each entry pairs by index with
        /// STAT_CAPTION_POSITION, which has the same Z at X -15, so a caption and its value share a
        /// row.
        /// </summary>
        static public Vector3[ ] STAT_POSITION = {
            new Vector3(12.5f, -18, 4.5f), new Vector3(12.5f,-18,7.5f), new Vector3(12.5f, -18, 10.5f),
            new Vector3(12.5f, -18, 13.5f), new Vector3(12.5f,-18,16.5f), new Vector3(12.5f, -18, 19.5f),
            new Vector3(12.5f, -18, 22.5f), new Vector3(12.5f,-18,25.5f)
        };
        static public Vector3[ ] STAT_CAPTION_POSITION = new Vector3[ ] {
            new Vector3(-15, -18, 4.5f), new Vector3(-15,-18,7.5f), new Vector3(-15, -18, 10.5f),
            new Vector3(-15, -18, 13.5f), new Vector3(-15,-18,16.5f), new Vector3(-15, -18, 19.5f),
            new Vector3(-15, -18, 22.5f), new Vector3(-15,-18,25.5f)
        };
        /// <summary>
        /// Three caption rows at X 0.5, matching MENU_STAT_POSITION index for index in Y and Z.
        /// </summary>
        static public Vector3[ ] MENU_STAT_CAPTION_POSITION = new Vector3[ ] {
            new Vector3(0.5f, -18, -20), new Vector3(0.5f,-18,-16), new Vector3(0.5f, -18, -12)
        };
        static public Vector3[ ] MENU_STAT_POSITION = new Vector3[ ] {
            new Vector3(18.5f, -18, -20), new Vector3(18.5f,-18,-16), new Vector3(18.5f, -18, -12)
        };
        /// <summary>
        /// Seven caption rows whose Z jumps from -16 to 4. The gap at Z -12 to 0 is where
        /// MENU_CREATE_STAT_POSITION and EARNINGS_CAPTION_POSITION sit, so the create menu keeps
        /// seven caption/value pairs plus a separate stat block between them.
        /// </summary>
        static public Vector3[ ] MENU_CREATE_CAPTION_POSITION = new Vector3[ ] {
            new Vector3(0.5f, -18, -20), new Vector3(0.5f,-18,-16), new Vector3(0.5f, -18, 4),
            new Vector3(0.5f, -18, 8), new Vector3(0.5f,-18,12), new Vector3(0.5f, -18, 16),
            new Vector3(0.5f, -18, 20)
        };
        /// <summary>
        /// Value column for MENU_CREATE_CAPTION_POSITION: same Y and Z index for index, moved to X
        /// 18.5.
        /// </summary>
        static public Vector3[ ] MENU_CREATE_POSITION = new Vector3[ ] {
            new Vector3(18.5f, -18, -20), new Vector3(18.5f,-18,-16), new Vector3(18.5f, -18, 4),
            new Vector3(18.5f, -18, 8), new Vector3(18.5f,-18,12), new Vector3(18.5f, -18, 16),
            new Vector3(18.5f, -18, 20)
        };
        /// <summary>
        /// Four rows at Z -12, -8, -4 and 0, exactly filling the gap left in MENU_CREATE_POSITION.
        /// Their captions in MENU_CREATE_STAT_CAPTION_POSITION sit at X 7 on the same rows.
        /// </summary>
        static public Vector3[ ] MENU_CREATE_STAT_POSITION = new Vector3[ ] { 
            new Vector3(18.5f, -18, -12), new Vector3(18.5f, -18, -8), 
            new Vector3(18.5f, -18, -4), new Vector3(18.5f, -18, 0)
        };
        static public Vector3[ ] MENU_CREATE_STAT_CAPTION_POSITION = new Vector3[ ] { 
            new Vector3(7, -18, -12), new Vector3(7, -18, -8), 
            new Vector3(7, -18, -4), new Vector3(7, -18, 0) 
        };
        /// <summary>
        /// Seven value rows from Z -20 to 4. MENU_FIND_STAT_CAPTION_POSITION has only six rows
        /// starting at Z -16, so by Z caption i lines up with value i + 1, and the value at Z -20
        /// has no caption on its row.
        /// </summary>
        static public Vector3[ ] MENU_FIND_STAT_POSITION = new Vector3[ ] {
            new Vector3(-8.5f, -18, -20), new Vector3(-8.5f,-18,-16), new Vector3(-8.5f, -18, -12),
            new Vector3(-8.5f, -18, -8), new Vector3(-8.5f,-18,-4), new Vector3(-8.5f, -18, 0),
            new Vector3(-8.5f, -18, 4)
        };
        static public Vector3[ ] MENU_FIND_STAT_CAPTION_POSITION = new Vector3[ ] {
            new Vector3(-19.5f, -18, -16), new Vector3(-19.5f,-18,-12), new Vector3(-19.5f, -18, -8),
            new Vector3(-19.5f, -18, -4), new Vector3(-19.5f,-18,0), new Vector3(-19.5f, -18, 4)
        };
        /// <summary>
        /// The three padlock rows at X 5 share Z with MENU_CREATE_POSITION entries 0, 1 and 3 (Z
        /// -20, -16 and 8).
        /// </summary>
        static public Vector3 PADLOCK_MENU_LIMIT_POSITION = new Vector3(5, -18, -20);
        static public Vector3 PADLOCK_MENU_STAKES_POSITION = new Vector3(5, -18, -16);
        static public Vector3 PADLOCK_MENU_CHOICE_POSITION = new Vector3(5, -18, 8);
        /// <summary>
        /// Z 0 puts this caption on the same row as the last MENU_CREATE_STAT_POSITION entry.
        /// </summary>
        static public Vector3 EARNINGS_CAPTION_POSITION = new Vector3(0.5f, -18, 0);
        /// <summary>
        /// A single table position at Y 0.1, just above the plane used by the credit texts at Y
        /// 0.02.
        /// </summary>
        static public Vector3 PLAYER_CARD_POSITION_TABLE = new Vector3(-5, 0.1f, -17.5f);
        /// <summary>
        /// Seven hand positions. X fans out alternately to each side of -0.5 (0, -1, 0.5, -1.5, 1,
        /// -2). Y steps up by 0.01 toward the left and down toward the right, and Z steps from 2.5
        /// to 2.2, so neighbouring cards never share a depth.
        /// </summary>
        static public Vector3[ ] PLAYER_CARD_POSITION_HAND = new Vector3[ ] {
            new Vector3(-0.5f, 0.78f, 2.5f), new Vector3(0, 0.77f, 2.4f), new Vector3(-1, 0.79f, 2.4f), new Vector3(0.5f, 0.76f, 2.3f), 
            new Vector3(-1.5f, 0.8f, 2.3f), new Vector3(1, 0.75f, 2.2f), new Vector3(-2, 0.81f, 2.2f)
        };
        /// <summary>
        /// Same coordinates as the cancel pair above.
        /// </summary>
        static public Vector3 PURCHASE_TEXT_POSITION = new Vector3(32, -45, 32.75f);
        static public Vector3 PURCHASE_BUTTON_POSITION = new Vector3(16, -45, 32.5f);
        #endregion
        #region Methods

        /// <summary>
        /// Based on aspect ratio (4:3 is 1.33333f)
        /// </summary>
        /// <param name="aspect">For instance, 4:3 is 1.33333f</param>
        static public void SetAspectRatio(float aspect) {
            // The offset is zero when aspect equals NORMAL_ASPECT; passing 4f / 3f gives exactly
            // that float. Example at 16:9: (1.7777778 - 1.3333334) * 68 ≈ 30.22. Aspects narrower
            // than 4:3 give a negative offset, which pulls both sides toward the centre instead.
            float difference = (aspect - NORMAL_ASPECT) * ADJUSTMENT_STEP;
            // With the 16:9 offset of about 30.22, this gives X ≈ 83.22, while a "- difference"
            // entry such as PLAYER_BORDER_POSITION row 0 gives -35 - 30.22 ≈ -65.22.
            GAME_POSITION = new Vector3(53 + difference, 65, 0);
            WILD_POSITION = new Vector3(53 + difference, 56, 0);
            GAME_WILD_POSITION = new Vector3(53 + difference, -61, 0);
            BET_POSITION = new Vector3(61 + difference, 56, 0);
            BET_TEXT_POSITION = new Vector3(29 + difference, 55.75f, 0);
            BET_BORDER_POSITION = new Vector3(61 + difference, 50.5f, 0);
            // BUTTON_A text sits 13 units to the right of the button (25 to 38), with the deal
            // text 4 further at 42. The B and Y text sits 13 units to the left of its button (81
            // to 68).
            BUTTON_A_POSITION = new Vector3(25 + difference, 48, 0);
            BUTTON_B_POSITION = new Vector3(81 + difference, 48, 0);
            // BUTTON_Y_POSITION and BUTTON_Y_TEXT_POSITION get the same values as the B button and
            // its text, so the two occupy one spot.
            BUTTON_Y_POSITION = new Vector3(81 + difference, 48, 0);
            BUTTON_UP_DOWN_POSITION = new Vector3(15 + difference, 65, 0);
            BUTTON_LEFT_RIGHT_POSITION = new Vector3(15 + difference, 56, 0);
            BUTTON_A_TEXT_POSITION = new Vector3(38 + difference, 47.5f, 0);
            BUTTON_A_DEAL_TEXT_POSITION = new Vector3(42 + difference, 47.5f, 0);
            BUTTON_B_TEXT_POSITION = new Vector3(68 + difference, 47.5f, 0);
            BUTTON_Y_TEXT_POSITION = new Vector3(68 + difference, 47.5f, 0);
            // PAD_POSITION is the centre used by the four PAD_TEXT_POSITION entries below.
            PAD_POSITION = new Vector3(53 + difference, 21, 0);
            // This is the only aspect-dependent position with a nonzero Z (20); the rest of this
            // method sets Z to 0.
            PADLOCK_GAME_POSITION = new Vector3(20 + difference, 58.75f, 20);
            // Offsets from PAD_POSITION (53, 21): up 13.5, down 14.5, left 18, right 18.
            PAD_TEXT_POSITION = new Vector3[ ] {
                new Vector3(53 + difference, 34.5f, 0),
                new Vector3(53 + difference, 6.5f, 0), 
                new Vector3(35 + difference, 20.5f, 0), 
                new Vector3(71 + difference, 20.5f, 0)
            };
            // Eleven cursor slots stepping 9 in X from -80 to 10. Each matches a
            // PLAYER_CARD_POSITION_GUI slot's X, at Y -65, 4 below row 0's cards. Every array in
            // this method is freshly allocated on each call, so any reference kept from an earlier
            // call still holds the old values.
            CURSOR_POSITION = new Vector3[ ] {
                new Vector3(-80 - difference, -65, 0), 
                new Vector3(-71 - difference, -65, 0),
                new Vector3(-62 - difference, -65, 0), 
                new Vector3(-53 - difference, -65, 0),
                new Vector3(-44 - difference, -65, 0), 
                new Vector3(-35 - difference, -65, 0),
                new Vector3(-26 - difference, -65, 0), 
                new Vector3(-17 - difference, -65, 0),
                new Vector3(-8 - difference, -65, 0), 
                new Vector3(1 - difference, -65, 0),
                new Vector3(10 - difference, -65, 0), 
            };
            // Six pot rows stepping 9 in Y. Each button is at X 80.5, half a unit above the
            // matching POT_POSITION Y (for example -52 against -52.5).
            POT_BUTTON_POSITION = new Vector3[ ] {
                new Vector3(80.5f + difference, -52, 0), 
                new Vector3(80.5f + difference, -43, 0), 
                new Vector3(80.5f + difference, -34, 0), 
                new Vector3(80.5f + difference, -25, 0), 
                new Vector3(80.5f + difference, -16, 0), 
                new Vector3(80.5f + difference, -7, 0), 
            };
            // Pot text rows spaced 9 in Y from -52.5 to -7.5, index-matched with the pot button
            // and border arrays.
            POT_POSITION = new Vector3[ ] {
                new Vector3(53 + difference, -52.5f, 0), 
                new Vector3(53 + difference, -43.5f, 0),
                new Vector3(53 + difference, -34.5f, 0), 
                new Vector3(53 + difference, -25.5f, 0),
                new Vector3(53 + difference, -16.5f, 0), 
                new Vector3(53 + difference, -7.5f, 0),
            };
            // Each border sits 5.5 below its POT_POSITION entry: -58 against -52.5 for row 0.
            POT_BORDER_POSITION = new Vector3[ ] {
                new Vector3(53 + difference, -58, 0), 
                new Vector3(53 + difference, -49, 0), 
                new Vector3(53 + difference, -40, 0), 
                new Vector3(53 + difference, -31, 0), 
                new Vector3(53 + difference, -22, 0), 
                new Vector3(53 + difference, -13, 0), 
            };            
            // Seven player rows spaced 19.5 in Y from -58 to 59. The per-player arrays that follow
            // are offset from these rows: action, bankroll and gamertag sit 5.5 above, button,
            // rank and subpots 6 above, blind 3.5 below, and cards 3 below.
            PLAYER_BORDER_POSITION = new Vector3[ ] {
                new Vector3(-35 - difference, -58, 0), 
                new Vector3(-35 - difference, -38.5f, 0), 
                new Vector3(-35 - difference, -19, 0),
                new Vector3(-35 - difference, 0.5f, 0), 
                new Vector3(-35 - difference, 20, 0),
                new Vector3(-35 - difference, 39.5f, 0), 
                new Vector3(-35 - difference, 59, 0),
            };            
            // Seven rows at X 2.5, each 5.5 above its PLAYER_BORDER_POSITION row.
            PLAYER_ACTION_POSITION = new Vector3[ ] {
                new Vector3(2.5f - difference, -52.5f, 0),
                new Vector3(2.5f - difference, -33, 0),
                new Vector3(2.5f - difference, -13.5f, 0), 
                new Vector3(2.5f - difference, 6, 0), 
                new Vector3(2.5f - difference, 25.5f, 0), 
                new Vector3(2.5f - difference, 45, 0), 
                new Vector3(2.5f - difference, 64.5f, 0), 
            };
            PLAYER_BANKROLL_POSITION = new Vector3[ ] {
                new Vector3(-20 - difference, -52.5f, 0),
                new Vector3(-20 - difference, -33, 0),
                new Vector3(-20 - difference, -13.5f, 0), 
                new Vector3(-20 - difference, 6, 0), 
                new Vector3(-20 - difference, 25.5f, 0), 
                new Vector3(-20 - difference, 45, 0), 
                new Vector3(-20 - difference, 64.5f, 0)
            };
            PLAYER_GAMERTAG_POSITION = new Vector3[ ] {
                new Vector3(-62 - difference, -52.5f, 0),
                new Vector3(-62 - difference, -33, 0), 
                new Vector3(-62 - difference, -13.5f, 0), 
                new Vector3(-62 - difference, 6, 0), 
                new Vector3(-62 - difference, 25.5f, 0), 
                new Vector3(-62 - difference, 45, 0), 
                new Vector3(-62 - difference, 64.5f, 0), 
            };
            // Seven rows at X -89.5, each 6 above its PLAYER_BORDER_POSITION row.
            // PLAYER_BLIND_POSITION uses the same X at 3.5 below the border.
            PLAYER_BUTTON_POSITION = new Vector3[ ] {
                new Vector3(-89.5f - difference, -52, 0), 
                new Vector3(-89.5f - difference, -32.5f, 0), 
                new Vector3(-89.5f - difference, -13, 0), 
                new Vector3(-89.5f - difference, 6.5f, 0), 
                new Vector3(-89.5f - difference, 26, 0), 
                new Vector3(-89.5f - difference, 45.5f, 0), 
                new Vector3(-89.5f - difference, 65, 0)
            };
            // Row 0 example: border Y -58, so blind Y = -58 - 3.5 = -61.5.
            PLAYER_BLIND_POSITION = new Vector3[ ] {
                new Vector3(-89.5f - difference, -61.5f, 0), 
                new Vector3(-89.5f - difference, -42, 0), 
                new Vector3(-89.5f - difference, -22.5f, 0), 
                new Vector3(-89.5f - difference, -3, 0), 
                new Vector3(-89.5f - difference, 16.5f, 0), 
                new Vector3(-89.5f - difference, 36, 0), 
                new Vector3(-89.5f - difference, 55.5f, 0), 
            };
            // Seven rows of six slots each. X steps 4 from -4.5 to 15.5, and each row's Y equals
            // the matching PLAYER_BUTTON_POSITION Y, from -52 to 65.
            PLAYER_SUBPOT_POSITION = new Vector3[ ][ ] {
                new Vector3[ ] {
                    new Vector3(-4.5f - difference, -52, 0), new Vector3(-0.5f - difference, -52, 0),new Vector3(3.5f - difference, -52, 0),
                    new Vector3(7.5f - difference, -52, 0), new Vector3(11.5f - difference, -52, 0),new Vector3(15.5f - difference, -52, 0)
                },
                new Vector3[ ] {
                    new Vector3(-4.5f - difference, -32.5f, 0), new Vector3(-0.5f - difference, -32.5f, 0),new Vector3(3.5f - difference, -32.5f, 0),
                    new Vector3(7.5f - difference, -32.5f, 0), new Vector3(11.5f - difference, -32.5f, 0),new Vector3(15.5f - difference, -32.5f, 0)
                },
                new Vector3[ ] {
                    new Vector3(-4.5f - difference, -13, 0), new Vector3(-0.5f - difference, -13, 0),new Vector3(3.5f - difference, -13, 0), 
                    new Vector3(7.5f - difference, -13, 0), new Vector3(11.5f - difference, -13, 0),new Vector3(15.5f - difference, -13, 0)
                },
                new Vector3[ ] {
                    new Vector3(-4.5f - difference, 6.5f, 0), new Vector3(-0.5f - difference, 6.5f, 0), new Vector3(3.5f - difference, 6.5f, 0), 
                    new Vector3(7.5f - difference, 6.5f, 0), new Vector3(11.5f - difference, 6.5f, 0), new Vector3(15.5f - difference, 6.5f, 0)
                },
                new Vector3[ ] {
                    new Vector3(-4.5f - difference, 26, 0), new Vector3(-0.5f - difference, 26, 0), new Vector3(3.5f - difference, 26, 0), 
                    new Vector3(7.5f - difference, 26, 0), new Vector3(11.5f - difference, 26, 0), new Vector3(15.5f - difference, 26, 0)
                },            
                new Vector3[ ] {
                    new Vector3(-4.5f - difference, 45.5f, 0), new Vector3(-0.5f - difference, 45.5f, 0), new Vector3(3.5f - difference, 45.5f, 0), 
                    new Vector3(7.5f - difference, 45.5f, 0), new Vector3(11.5f - difference, 45.5f, 0), new Vector3(15.5f - difference, 45.5f, 0)
                },
                new Vector3[ ] {
                    new Vector3(-4.5f - difference, 65, 0), new Vector3(-0.5f - difference, 65, 0), new Vector3(3.5f - difference, 65, 0),
                    new Vector3(7.5f - difference, 65, 0), new Vector3(11.5f - difference, 65, 0), new Vector3(15.5f - difference, 65, 0)
                }
            };
            // X -63.75 sits 1.75 left of the gamertag column, and Y matches
            // PLAYER_BUTTON_POSITION, 0.5 above the gamertag rows.
            PLAYER_RANK_POSITION = new Vector3[ ] {
                new Vector3(-63.75f - difference, -52, 0), 
                new Vector3(-63.75f - difference, -32.5f, 0),
                new Vector3(-63.75f - difference, -13, 0), 
                new Vector3(-63.75f - difference, 6.5f, 0), 
                new Vector3(-63.75f - difference, 26, 0), 
                new Vector3(-63.75f - difference, 45.5f, 0), 
                new Vector3(-63.75f - difference, 65, 0)
            };
            // Five slots stepping 9 in X, centred on 53 (the GAME_POSITION X), at Y -61, the same
            // height as GAME_WILD_POSITION.
            COMMUNITY_CARD_POSITION = new Vector3[ ] {
                new Vector3(35 + difference, -61, 0), 
                new Vector3(44 + difference, -61, 0),
                new Vector3(53 + difference, -61, 0), 
                new Vector3(62 + difference, -61, 0),
                new Vector3(71 + difference, -61, 0), 
            };
            // Row r's Y is PLAYER_BORDER_POSITION[r].Y - 3; for row 0 that is -58 - 3 = -61. Each
            // row repeats the eleven X values of CURSOR_POSITION.
            PLAYER_CARD_POSITION_GUI = new Vector3[ ][ ] {
                new Vector3[ ] {
                    new Vector3(-80 - difference, -61, 0), 
                    new Vector3(-71 - difference, -61, 0),
                    new Vector3(-62 - difference, -61, 0), 
                    new Vector3(-53 - difference, -61, 0),
                    new Vector3(-44 - difference, -61, 0), 
                    new Vector3(-35 - difference, -61, 0),
                    new Vector3(-26 - difference, -61, 0), 
                    new Vector3(-17 - difference, -61, 0),
                    new Vector3(-8 - difference, -61, 0), 
                    new Vector3(1 - difference, -61, 0),
                    new Vector3(10 - difference, -61, 0), 
                },
                new Vector3[ ] {
                    new Vector3(-80 - difference, -41.5f, 0), 
                    new Vector3(-71 - difference, -41.5f, 0),
                    new Vector3(-62 - difference, -41.5f, 0), 
                    new Vector3(-53 - difference, -41.5f, 0),
                    new Vector3(-44 - difference, -41.5f, 0), 
                    new Vector3(-35 - difference, -41.5f, 0),
                    new Vector3(-26 - difference, -41.5f, 0), 
                    new Vector3(-17 - difference, -41.5f, 0),
                    new Vector3(-8 - difference, -41.5f, 0), 
                    new Vector3(1 - difference, -41.5f, 0),
                    new Vector3(10 - difference, -41.5f, 0), 
                },
                new Vector3[ ] {
                    new Vector3(-80 - difference, -22, 0), 
                    new Vector3(-71 - difference, -22, 0),
                    new Vector3(-62 - difference, -22, 0), 
                    new Vector3(-53 - difference, -22, 0),
                    new Vector3(-44 - difference, -22, 0), 
                    new Vector3(-35 - difference, -22, 0),
                    new Vector3(-26 - difference, -22, 0), 
                    new Vector3(-17 - difference, -22, 0),
                    new Vector3(-8 - difference, -22, 0), 
                    new Vector3(1 - difference, -22, 0),
                    new Vector3(10 - difference, -22, 0), 
                },
                new Vector3[ ] {
                    new Vector3(-80 - difference, -2.5f, 0), 
                    new Vector3(-71 - difference, -2.5f, 0),
                    new Vector3(-62 - difference, -2.5f, 0), 
                    new Vector3(-53 - difference, -2.5f, 0),
                    new Vector3(-44 - difference, -2.5f, 0), 
                    new Vector3(-35 - difference, -2.5f, 0),
                    new Vector3(-26 - difference, -2.5f, 0), 
                    new Vector3(-17 - difference, -2.5f, 0),
                    new Vector3(-8 - difference, -2.5f, 0), 
                    new Vector3(1 - difference, -2.5f, 0),
                    new Vector3(10 - difference, -2.5f, 0), 
                },
                new Vector3[ ] {
                    new Vector3(-80 - difference, 17, 0), 
                    new Vector3(-71 - difference, 17, 0),
                    new Vector3(-62 - difference, 17, 0), 
                    new Vector3(-53 - difference, 17, 0),
                    new Vector3(-44 - difference, 17, 0), 
                    new Vector3(-35 - difference, 17, 0),
                    new Vector3(-26 - difference, 17, 0), 
                    new Vector3(-17 - difference, 17, 0),
                    new Vector3(-8 - difference, 17, 0), 
                    new Vector3(1 - difference, 17, 0),
                    new Vector3(10 - difference, 17, 0), 
                },
                new Vector3[ ] {
                    new Vector3(-80 - difference, 36.5f, 0), 
                    new Vector3(-71 - difference, 36.5f, 0),
                    new Vector3(-62 - difference, 36.5f, 0), 
                    new Vector3(-53 - difference, 36.5f, 0),
                    new Vector3(-44 - difference, 36.5f, 0), 
                    new Vector3(-35 - difference, 36.5f, 0),
                    new Vector3(-26 - difference, 36.5f, 0), 
                    new Vector3(-17 - difference, 36.5f, 0),
                    new Vector3(-8 - difference, 36.5f, 0), 
                    new Vector3(1 - difference, 36.5f, 0),
                    new Vector3(10 - difference, 36.5f, 0), 
                },
                new Vector3[ ] {
                    new Vector3(-80 - difference, 56, 0), 
                    new Vector3(-71 - difference, 56, 0),
                    new Vector3(-62 - difference, 56, 0), 
                    new Vector3(-53 - difference, 56, 0),
                    new Vector3(-44 - difference, 56, 0), 
                    new Vector3(-35 - difference, 56, 0),
                    new Vector3(-26 - difference, 56, 0), 
                    new Vector3(-17 - difference, 56, 0),
                    new Vector3(-8 - difference, 56, 0), 
                    new Vector3(1 - difference, 56, 0),
                    new Vector3(10 - difference, 56, 0)
                },
            };
        }
        #endregion
        #region Constant

        /// <summary>
        /// Reference aspect ratio; an aspect equal to this gives an offset of zero in
        /// SetAspectRatio. It is a public mutable static field, so changing it alters the result of
        /// the next SetAspectRatio call only.
        /// </summary>
        static public float NORMAL_ASPECT = 1.3333334f;
        /// <summary>
        /// Scale from aspect difference to horizontal units: each 0.1 of aspect above NORMAL_ASPECT
        /// moves the offset by 6.8.
        /// </summary>
        static public float ADJUSTMENT_STEP = 68;

        #endregion
    }
}
