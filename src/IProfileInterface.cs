/*
 * Stores per-gamer statistics in a profile bound to an XNA SignedInGamer and StorageDevice. Each
 * stat is keyed by four values: whether the game used AI players, the currency, the stake level
 * and the StatType.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    //*************************************************************************
    public interface IProfileInterface
    {
        void IncrementProfileStat(bool aiGame, NSCurrency currency,
            NSStakeType stakes, StatType type);

        void ChangeProfileStat(bool aiGame, NSCurrency currency,
            NSStakeType stakes, StatType type, long amount);

        /// <summary>
        /// Reads a stat as a long, the same type ChangeProfileStat takes for its amount.
        /// </summary>
        long GetProfileStat(bool aiGame, NSCurrency currency,
            NSStakeType stakes, StatType type);

        // Load or create new profile for SignedInGamer.
        bool LoadProfile(SignedInGamer player, StorageDevice newDevice);

        // Create new profile for SignedInGamer.
        bool NewProfile(SignedInGamer player, StorageDevice newDevice);

        bool SaveProfile();

        void ClearProfile();

        SignedInGamer CurrentPlayer();
    }
}
