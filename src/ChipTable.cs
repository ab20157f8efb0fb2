using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
	/// <summary>
	/// This class is filled with chip data for use in rendering different colors
    /// and matching amounts for the different chip denominations.
	/// </summary>
	public static class ChipTable
	{
        /// <summary> Colour index a chip stack starts with before SetAmount. </summary>
        public enum Chip { BLANK = 0 }

        #region Members

		// We have four components that make up the model: shell, core, inset, and mark
        // We have arrays for each of these components to be easily indexable based
        // on chip denomination.

        /// <summary> Stores the colors for the "shell" of the chip. </summary>
		public static Vector4[] SHELL_COLOR;

        /// <summary> Stores the colors for the "core" of the chip. </summary>
		public static Vector4[] CORE_COLOR;

        /// <summary> Stores the colors for the "inset" of the chip. </summary>
		public static Vector4[] INSET_COLOR;

        /// <summary> Stores the colors for the "mark" if the chip. </summary>
		public static Vector4[] MARK_COLOR;

        /// <summary> Stores the amounts that each chip represents </summary>
		public static long[] CHIP_AMOUNT;
		#endregion
		#region Constructor
        
        // Static constructor to initialize members
		static ChipTable()
		{
			// Initialize 16 element arrays
			CHIP_AMOUNT = new long[16];

			// Values go up with the index. The same index picks the colours in all four colour
			// arrays below, so all five arrays must keep 16 entries in the same order.
			CHIP_AMOUNT[0] = 5;
			CHIP_AMOUNT[1] = 10;
			CHIP_AMOUNT[2] = 25;
			CHIP_AMOUNT[3] = 50;
			CHIP_AMOUNT[4] = 100;
			CHIP_AMOUNT[5] = 500;
			CHIP_AMOUNT[6] = 1000;
			CHIP_AMOUNT[7] = 2500;
			CHIP_AMOUNT[8] = 10000;
			CHIP_AMOUNT[9] = 50000;
			CHIP_AMOUNT[10] = 100000;
			CHIP_AMOUNT[11] = 500000;
			CHIP_AMOUNT[12] = 1000000;
			CHIP_AMOUNT[13] = 2500000;
			CHIP_AMOUNT[14] = 10000000;
			CHIP_AMOUNT[15] = 25000000;

            // Core colours come in bands: grey for the four lowest values, white for indices 4 to
            // 11, a gold tone for 12 to 14, and black for the top chip.
            CORE_COLOR = new Vector4[16];

			// Every colour has W equal to 1.0, so chips are drawn fully opaque.
			CORE_COLOR[0] = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);
			CORE_COLOR[1] = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);
			CORE_COLOR[2] = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);
			CORE_COLOR[3] = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);
			CORE_COLOR[4] = Vector4.One;
			CORE_COLOR[5] = Vector4.One;
			CORE_COLOR[6] = Vector4.One;
			CORE_COLOR[7] = Vector4.One;
			CORE_COLOR[8] = Vector4.One;
			CORE_COLOR[9] = Vector4.One;
			CORE_COLOR[10] = Vector4.One;
			CORE_COLOR[11] = Vector4.One;
			CORE_COLOR[12] = new Vector4(1.0f, 0.884f, 0.387f, 1.0f);
			CORE_COLOR[13] = new Vector4(1.0f, 0.884f, 0.387f, 1.0f);
			CORE_COLOR[14] = new Vector4(1.0f, 0.884f, 0.387f, 1.0f);
			CORE_COLOR[15] = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);

			INSET_COLOR = new Vector4[16];

			INSET_COLOR[0] = Vector4.One;
			INSET_COLOR[1] = Vector4.One;
			INSET_COLOR[2] = Vector4.One;
			INSET_COLOR[3] = Vector4.One;
			// UnitW is (0,0,0,1), which is opaque black. Indices 4 and 10 get a black inset where
			// the others are white.
			INSET_COLOR[4] = Vector4.UnitW;
			INSET_COLOR[5] = Vector4.One;
			INSET_COLOR[6] = Vector4.One;
			INSET_COLOR[7] = Vector4.One;
			INSET_COLOR[8] = Vector4.One;
			INSET_COLOR[9] = Vector4.One;
			INSET_COLOR[10] = Vector4.UnitW;
			INSET_COLOR[11] = Vector4.One;
			// The gold-tone insets for 12 to 14 match their cores, so the core and inset look like
			// one area on those chips.
			INSET_COLOR[12] = new Vector4(1.0f, 0.884f, 0.387f, 1.0f);
			INSET_COLOR[13] = new Vector4(1.0f, 0.884f, 0.387f, 1.0f);
			INSET_COLOR[14] = new Vector4(1.0f, 0.884f, 0.387f, 1.0f);
			INSET_COLOR[15] = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);

			SHELL_COLOR = new Vector4[16];

			// The shell is the main colour that tells one denomination from another. No two shell
			// colours repeat.
			SHELL_COLOR[0] = new Vector4(1.0f, 0.75f, 0.8f, 1.0f);
			SHELL_COLOR[1] = new Vector4(0.25f, 0.875f, 0.813f, 1.0f);
			SHELL_COLOR[2] = new Vector4(0.75f, 0.75f, 0.75f, 1.0f);
			SHELL_COLOR[3] = new Vector4(0.547f, 0.504f, 0.733f, 1.0f);
			SHELL_COLOR[4] = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
			SHELL_COLOR[5] = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
			SHELL_COLOR[6] = new Vector4(0.0f, 0.0f, 1.0f, 1.0f);
			SHELL_COLOR[7] = new Vector4(0.0f, 1.0f, 0.0f, 1.0f);
			SHELL_COLOR[8] = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
			SHELL_COLOR[9] = new Vector4(1.0f, 0.0f, 1.0f, 1.0f);
			SHELL_COLOR[10] = new Vector4(1.0f, 1.0f, 0.0f, 1.0f);
			SHELL_COLOR[11] = new Vector4(0.6f, 0.2f, 0.0f, 1.0f);
			SHELL_COLOR[12] = new Vector4(1.0f, 0.4f, 0.0f, 1.0f);
			SHELL_COLOR[13] = new Vector4(0.0f, 1.0f, 1.0f, 1.0f);
			SHELL_COLOR[14] = new Vector4(0.574f, 0.77f, 0.445f, 1.0f);
			SHELL_COLOR[15] = new Vector4(1.0f, 0.4f, 0.5f, 1.0f);

			MARK_COLOR = new Vector4[16];

			// Mark colours may repeat across denominations, for example indices 0 and 9, or 5 and
			// 13. The shell still sets them apart.
			MARK_COLOR[0] = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
			MARK_COLOR[1] = new Vector4(1.0f, 0.4f, 0.0f, 1.0f);
			MARK_COLOR[2] = new Vector4(0.5f, 0.702f, 0.0f, 1.0f);
			MARK_COLOR[3] = new Vector4(1.0f, 0.852f, 0.726f, 1.0f);
			MARK_COLOR[4] = new Vector4(0.0f, 0.0f, 1.0f, 1.0f);
			MARK_COLOR[5] = new Vector4(0.0f, 0.586f, 0.586f, 1.0f);
			MARK_COLOR[6] = new Vector4(1.0f, 1.0f, 0.0f, 1.0f);
			MARK_COLOR[7] = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
			MARK_COLOR[8] = new Vector4(0.258f, 0.648f, 0.0f, 1.0f);
			MARK_COLOR[9] = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
			MARK_COLOR[10] = new Vector4(0.586f, 0.0f, 0.54f, 1.0f);
			MARK_COLOR[11] = new Vector4(0.0f, 0.25f, 0.25f, 1.0f);
			MARK_COLOR[12] = new Vector4(0.5f, 0.0f, 0.0f, 1.0f);
			MARK_COLOR[13] = new Vector4(0.0f, 0.586f, 0.586f, 1.0f);
			MARK_COLOR[14] = new Vector4(0.547f, 0.504f, 0.733f, 1.0f);
			MARK_COLOR[15] = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
		}
		#endregion
	}
}
