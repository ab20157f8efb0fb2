using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.IO;
using System.Xml.Serialization;

namespace PokerNight
{
	/// <summary>
	/// Game component which manages our Profile, containing settings and game progress. This can be serialized/deserialized to an XML
	/// profile which will be saved when needed. Can get and change each stat for the current profile.
	/// </summary>
	public class ProfileManager : GameComponent, IProfileInterface
	{
		bool showDisconnectWarning;
		Profile profile;
		StorageDevice device;
		SignedInGamer currentPlayer;

		IGraphicsDeviceService graphics;
		IAssetInterface asset;
		Matrix projMatrix;
		bool savePrompt, load;

		/// <summary>
		/// Constructor which requires a base game as a parameter.
		/// </summary>
		public ProfileManager(Game game)
			: base(game)
		{
		}
		
		/// <summary>
		/// Initialises graphics attributes needed for guide screen rendering.
		/// </summary>
		public override void Initialize()
		{
			load = false;
			savePrompt = false;
			showDisconnectWarning = true;

			graphics = (IGraphicsDeviceService)Game.Services.GetService(typeof(IGraphicsDeviceService));
			asset = (IAssetInterface)Game.Services.GetService(typeof(IAssetInterface));

			// The projection is built from the viewport at initialisation and does not follow
			// later viewport changes.
			projMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(Constants.FIELD_OF_VIEW),
			                                                 graphics.GraphicsDevice.Viewport.AspectRatio, Constants.MIN_VIEWING_DEPTH,
			                                                 Constants.MAX_VIEWING_DEPTH);
			ClearProfile();
			base.Initialize();
		}
		
		/// <summary>
		/// Saves, loads and shows device selector as needed.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			
			try
			{
				// Guide calls are deferred to Update and only made while no Guide screen is
				// showing. Each flag is cleared before its call, so a request is made once.
				if(load && !Guide.IsVisible)
				{
					load = false;
					Guide.BeginShowStorageDeviceSelector(currentPlayer.PlayerIndex, DeviceSelected, null);
				}
				if(savePrompt && !Guide.IsVisible)
				{
					savePrompt = false;
					Guide.BeginShowMessageBox("Warning",
					                      "The storage device is not available or has been removed." +
									" Would you like to choose a new device? (Any save files on the new device will be overwritten)",
					                      new string[] { "Yes", "Continue without saving" }, 1,
					                      MessageBoxIcon.Alert, SaveSelection, null);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Gets the currently signed in player.
		/// </summary>
		/// <returns>The current player.</returns>
		public SignedInGamer CurrentPlayer()
		{
			return currentPlayer;
		}
		
		/// <summary>
		/// Gets the profile stat denoted by the parameters.
		/// </summary>
		/// <param name="aiGame">Whether stat is for a local AI game or not.</param>
		/// <param name="currency">The currency the stat is from.</param>
		/// <param name="stakes">The stakes the stat is from.</param>
		/// <param name="type">The type of stat.</param>
		/// <returns>The stat, or -1 if the type is not any of the set stat types.</returns>
		public long GetProfileStat(bool aiGame, NSCurrency currency, NSStakeType stakes, StatType type)
		{
			// Types with no case return -1. Currency or stake values outside 4 by 11 throw.
			switch(type)
			{
			case StatType.SESSIONS:
				if(!aiGame)
					return profile.sessionsPlayed[(int)currency][(int)stakes];
				else
					return profile.aiSessionsPlayed[(int)currency][(int)stakes];
			case StatType.HANDS:
				if(!aiGame)
					return profile.handsPlayed[(int)currency][(int)stakes];
				else
					return profile.aiHandsPlayed[(int)currency][(int)stakes];
			case StatType.BUSTED:
				if(!aiGame)
					return profile.timesBusted[(int)currency][(int)stakes];
				else
					return profile.aiTimesBusted[(int)currency][(int)stakes];
			case StatType.PLAYERS:
				if(!aiGame)
					return profile.playersFaced[(int)currency][(int)stakes];
				else
					return profile.aiPlayersFaced[(int)currency][(int)stakes];
			case StatType.FOLDED:
				if(!aiGame)
					return profile.timesFolded[(int)currency][(int)stakes];
				else
					return profile.aiTimesFolded[(int)currency][(int)stakes];
			case StatType.ALL_IN:
				if(!aiGame)
					return profile.timesAllIn[(int)currency][(int)stakes];
				else
					return profile.aiTimesAllIn[(int)currency][(int)stakes];
			case StatType.WON:
				if(!aiGame)
					return profile.handsWon[(int)currency][(int)stakes];
				else
					return profile.aiHandsWon[(int)currency][(int)stakes];
			case StatType.EARNINGS:
				if(!aiGame)
					return profile.totalEarnings[(int)currency][(int)stakes];
				else
					return profile.aiTotalEarnings[(int)currency][(int)stakes];
			default:
				return -1;
			}
		}

		/// <summary>
		/// Increments the profile stat denoted by the parameters, by one.
		/// </summary>
		/// <param name="aiGame">Whether stat is for a local AI game or not.</param>
		/// <param name="currency">The currency the stat is from.</param>
		/// <param name="stakes">The stakes the stat is from.</param>
		/// <param name="type">The type of stat.</param>
		public void IncrementProfileStat(bool aiGame, NSCurrency currency, NSStakeType stakes, StatType type)
		{
			ChangeProfileStat(aiGame, currency, stakes, type, 1);
		}
		
		/// <summary>
		/// Changes the profile stat denoted by the parameters, by the amount.
		/// </summary>
		/// <param name="aiGame">Whether stat is for a local AI game or not.</param>
		/// <param name="currency">The currency the stat is from.</param>
		/// <param name="stakes">The stakes the stat is from.</param>
		/// <param name="type">The type of stat.</param>
		/// <param name="amount">The amount by which to change the stat.</param>
		public void ChangeProfileStat(bool aiGame, NSCurrency currency, NSStakeType stakes, StatType type, long amount)
		{
			// Unknown stat types are silently ignored. A negative amount lowers the stat.
			if(aiGame)
			{
				switch(type)
				{
				case StatType.SESSIONS: profile.aiSessionsPlayed[(int)currency][(int)stakes] += amount; break;
				case StatType.HANDS: profile.aiHandsPlayed[(int)currency][(int)stakes] += amount; break;
				case StatType.BUSTED: profile.aiTimesBusted[(int)currency][(int)stakes] += amount; break;
				case StatType.PLAYERS: profile.aiPlayersFaced[(int)currency][(int)stakes] += amount; break;
				case StatType.FOLDED: profile.aiTimesFolded[(int)currency][(int)stakes] += amount; break;
				case StatType.ALL_IN: profile.aiTimesAllIn[(int)currency][(int)stakes] += amount; break;
				case StatType.WON: profile.aiHandsWon[(int)currency][(int)stakes] += amount; break;
				case StatType.EARNINGS: profile.aiTotalEarnings[(int)currency][(int)stakes] += amount; break;
				}
			}
			else
			{
				switch(type)
				{
				case StatType.SESSIONS: profile.sessionsPlayed[(int)currency][(int)stakes] += amount; break;
				case StatType.HANDS: profile.handsPlayed[(int)currency][(int)stakes] += amount; break;
				case StatType.BUSTED: profile.timesBusted[(int)currency][(int)stakes] += amount; break;
				case StatType.PLAYERS: profile.playersFaced[(int)currency][(int)stakes] += amount; break;
				case StatType.FOLDED: profile.timesFolded[(int)currency][(int)stakes] += amount; break;
				case StatType.ALL_IN: profile.timesAllIn[(int)currency][(int)stakes] += amount; break;
				case StatType.WON: profile.handsWon[(int)currency][(int)stakes] += amount; break;
				case StatType.EARNINGS: profile.totalEarnings[(int)currency][(int)stakes] += amount; break;
				}
			}
		}

		/// <summary>
		/// Resets profile to having no progress but current settings.
		/// </summary>
		public void ClearProfile()
		{
			profile = CreateProfile();
		}

		/// <summary>
		/// Sets the profile's player and container device based on the parameters - creates a new profile to save as well.
		/// </summary>
		public bool NewProfile(SignedInGamer player, StorageDevice newDevice)
		{
			currentPlayer = player;
			device = newDevice;
			profile = CreateProfile();
			return SaveProfile();
		}
		
		/// <summary>
		/// Initialises new profile with current settings.
		/// </summary>
		/// <returns>The profile.</returns>
		Profile CreateProfile()
		{
			// Every stat table is 4 currencies by 11 stake levels, all zero. Indexes come from
			// casting NSCurrency and NSStakeType to int.
			long[][] sessions = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] hands = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] busted = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] folded = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] allIn = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] players = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] cash = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] won = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] aiSessions = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] aiHands = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] aiBusted = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] aiFolded = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] aiAllIn = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] aiPlayers = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] aiCash = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			long[][] aiWon = new long[4][] { new long[11], new long[11], new long[11], new long[11] };
			
			// The arguments follow the Profile constructor's parameter order (players before
			// folded), not the order in which the tables are declared.
			return new Profile(sessions, hands, busted, players, folded, allIn, cash, won, aiSessions, aiHands, aiBusted,
				aiPlayers, aiFolded, aiAllIn, aiCash, aiWon);
		}

		/// <summary>
		/// Loads the profile from container device to an XML-serialized object.
		/// </summary>
		/// <param name="player">The current player.</param>
		/// <param name="newDevice">The container device to be loaded from.</param>
		/// <returns>Whether the load was successful or not.</returns>
		public bool LoadProfile(SignedInGamer player, StorageDevice newDevice)
		{
			bool returnValue = true;
			currentPlayer = player;
			device = newDevice;
			// When there is no device or it is disconnected, the current profile is kept and true
			// is returned.
			if(device != null && device.IsConnected)
			{
				StorageContainer container = null;
				FileStream file = null;
				try
				{
					container = device.OpenContainer("Poker Night Save Data");
					string filePath = Path.Combine(container.Path, "profile.pn");
					// A missing file returns false and leaves the current profile unchanged.
					if(File.Exists(filePath))
					{
						file = File.Open(filePath, FileMode.Open, FileAccess.Read);
						XmlSerializer profileSerializer = new XmlSerializer(typeof(Profile));
						profile = (Profile)profileSerializer.Deserialize(file);
						file.Close();
					}
					else
						returnValue = false;
				}
				catch(InvalidOperationException)
				{
					if(!Guide.IsVisible)
					{
						try
						{
							Guide.BeginShowMessageBox("Error", "Could not open the save file, the file is corrupted.", new string[] { "Ok" }, 0,
								MessageBoxIcon.Error, null, null);
						}
						catch(Exception)
						{ }
					}
					returnValue = false;
				}
				catch(Exception e)
				{
					if(!Guide.IsVisible)
					{
						try
						{
							Guide.BeginShowMessageBox("Error", "Could not open save file: " + e.Message, new string[] { "Ok" }, 0,
								MessageBoxIcon.Error, null, null);
						}
						catch(Exception)
						{ }
					}
					returnValue = false;
				}
				finally
				{
					// The stream may already have been closed in the try block. Closing it again
					// is harmless and also covers the exception paths.
					if(file != null)
						file.Close();
					if(container != null)
						container.Dispose();
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Saves the profile to the container device.
		/// </summary>
		public bool SaveProfile()
		{
			bool returnValue = true;
			// When there is no device, nothing is written and true is returned. SaveSelection
			// relies on this to continue without saving.
			if(device != null)
			{
				if(!device.IsConnected)
				{
					// The prompt is raised only once per disconnection. The flag is re-armed only
					// after a save attempt finds the device connected, so repeated saves while
					// disconnected do not stack prompts.
					if(showDisconnectWarning)
					{
						savePrompt = true;
						showDisconnectWarning = false;
					}
					returnValue = false;
				}
				else
				{
					showDisconnectWarning = true;
					StorageContainer container = null;
					FileStream file = null;
					try
					{
						container = device.OpenContainer("Poker Night Save Data");
						string filePath = Path.Combine(container.Path, "profile.pn");
						// FileMode.Create truncates any existing file, so the previous save is
						// replaced in full.
						file = File.Open(filePath, FileMode.Create);
						XmlSerializer profileSerializer = new XmlSerializer(typeof(Profile));
						profileSerializer.Serialize(file, profile);
						file.Close();
					}
					catch(Exception e)
					{
						if(!Guide.IsVisible)
						{
							try
							{
								Guide.BeginShowMessageBox("Error", "Could not open save file: " + e.Message, new string[] { "Ok" }, 0,
									MessageBoxIcon.Error, null, null);
							}
							catch(Exception)
							{ }
						}
						returnValue = false;
					}
					finally
					{
						if(file != null)
							file.Close();
						if(container != null)
							container.Dispose();
					}
				}
			}
			return returnValue;
		}
		
		/// <summary>
		/// Result from selecting a storage container - either sets the new device or we display a prompt on next update.
		/// </summary>
		void DeviceSelected(IAsyncResult result)
		{
			// This runs as the selector callback. If no connected device was chosen, the warning
			// prompt is re-queued, and it repeats until a device is chosen or the player continues
			// without saving.
			device = Guide.EndShowStorageDeviceSelector(result);
			if(device != null && device.IsConnected)
				SaveProfile();
			else
				savePrompt = true;
		}
		
		/// <summary>
		/// Result from save device unavailable prompt - either reload or continue without saving.
		/// </summary>
		void SaveSelection(IAsyncResult result)
		{
			int? choice = Guide.EndShowMessageBox(result);
			// A dismissed box (null) counts the same as "Continue without saving". Clearing the
			// device makes later saves silent no-ops.
			if(choice == null || choice == 1)
				device = null;
			else if(choice == 0)
				load = true;
		}
	}
}
