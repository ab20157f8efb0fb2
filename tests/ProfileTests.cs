using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace PokerNight.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void SavedProfileLoadsBackInANewManager()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            StorageDevice device = null;
            Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, result => device = Guide.EndShowStorageDeviceSelector(result), null);
            SignedInGamer gamer = Gamer.SignedInGamers[PlayerIndex.One];

            ProfileManager saved = new ProfileManager(null);
            Assert.True(saved.NewProfile(gamer, device));
            saved.ChangeProfileStat(true, NSCurrency.EURO, NSStakeType.DOLLAR, StatType.EARNINGS, 1250);
            saved.IncrementProfileStat(false, NSCurrency.EURO, NSStakeType.DOLLAR, StatType.HANDS);
            Assert.True(saved.SaveProfile());
            Assert.True(File.Exists(Path.Combine(home, "PokerNight", "Poker Night Save Data", "profile.pn")));

            ProfileManager loaded = new ProfileManager(null);
            loaded.ClearProfile();
            Assert.True(loaded.LoadProfile(gamer, device));
            Assert.Equal(1250, loaded.GetProfileStat(true, NSCurrency.EURO, NSStakeType.DOLLAR, StatType.EARNINGS));
            Assert.Equal(0, loaded.GetProfileStat(false, NSCurrency.EURO, NSStakeType.DOLLAR, StatType.EARNINGS));
            Assert.Equal(1, loaded.GetProfileStat(false, NSCurrency.EURO, NSStakeType.DOLLAR, StatType.HANDS));
        }
    }
}
