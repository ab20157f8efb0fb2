// Stands in for XNA 3.1's Microsoft.Xna.Framework.Net (Xbox LIVE and System Link sessions) inside one
// process, with no server: SystemLink and PlayerMatch hosts are listed for BeginFind, Join and JoinInvited,
// and the sessions sharing a host's room get the room's packets and events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType { Local, SystemLink, PlayerMatch }

    /// <summary>
    /// XNA's SendDataOptions also has None, Reliable, InOrder and Chat; this stub defines just
    /// ReliableInOrder, and SendData ignores the option it is given.
    /// </summary>
    public enum SendDataOptions { ReliableInOrder = 3 }

    /// <summary>
    /// One member's view of a room. Its events are queued and raised from Update; when the host leaves,
    /// the room ends for the others.
    /// </summary>
    public class NetworkSession : IDisposable
    {
        static List<NetworkSession> hosts = new List<NetworkSession>();
        static byte nextId;

        internal List<NetworkSession> room;
        internal LocalNetworkGamer localGamer;
        internal int maxGamers, privateGamerSlots;
        Dictionary<byte, NetworkGamer> gamers = new Dictionary<byte, NetworkGamer>();
        Queue<Action> events = new Queue<Action>();

        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        /// <summary>
        /// Handlers given to HostChanged are dropped in this stub, so it is never raised; XNA
        /// raises it when the host migrates.
        /// </summary>
        public event EventHandler<HostChangedEventArgs> HostChanged { add { } remove { } }
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        NetworkSession(NetworkSession host, NetworkSessionType sessionType, NetworkSessionProperties sessionProperties, SignedInGamer gamer)
        {
            IsHost = host == null;
            SessionType = sessionType;
            SessionProperties = sessionProperties;
            room = IsHost ? new List<NetworkSession>() : host.room;
            localGamer = new LocalNetworkGamer(this, nextId++, gamer.Gamertag, IsHost);
            foreach (NetworkSession other in room)
            {
                Add(other.localGamer);
                other.Add(localGamer);
            }
            room.Add(this);
            Add(localGamer);
        }

        public NetworkSessionType SessionType { get; private set; }
        public NetworkSessionProperties SessionProperties { get; private set; }
        public bool IsHost { get; private set; }
        public bool IsDisposed { get; private set; }
        public bool AllowHostMigration { get; set; }
        public bool AllowJoinInProgress { get; set; }

        /// <summary>
        /// Hosts a session; maxGamers 1 is allowed for Local sessions.
        /// </summary>
        public static NetworkSession Create(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers,
            int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            NetworkSession session = new NetworkSession(null, sessionType, sessionProperties, FirstGamer(localGamers));
            session.maxGamers = maxGamers;
            session.privateGamerSlots = privateGamerSlots;
            if (sessionType != NetworkSessionType.Local)
                hosts.Add(session);
            return session;
        }

        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
            NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState)
        {
            return BeginFind(sessionType, 1, searchProperties, callback, asyncState);
        }

        /// <summary>
        /// The search properties and maxLocalGamers are ignored here: every listed host of the same
        /// type is found, unlike XNA, which returns only sessions whose properties match the
        /// search.
        /// </summary>
        public static IAsyncResult BeginFind(NetworkSessionType sessionType, int maxLocalGamers,
            NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState)
        {
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            for (int i = 0; i < hosts.Count; i++)
            {
                if (hosts[i].SessionType == sessionType)
                {
                    found.Add(new AvailableNetworkSession(hosts[i]));
                }
            }
            return CompletedResult.Complete(new AvailableNetworkSessionCollection(found), callback, asyncState);
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return (AvailableNetworkSessionCollection)((CompletedResult)result).Result;
        }

        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            return Join(availableSession.host, Gamer.SignedInGamers[PlayerIndex.One]);
        }

        /// <summary>
        /// Joins the most recently hosted SystemLink or PlayerMatch session.
        /// </summary>
        public static NetworkSession JoinInvited(IEnumerable<SignedInGamer> localGamers)
        {
            if (hosts.Count == 0)
                throw new NetworkSessionJoinException("There is no session to join.");
            return Join(hosts[hosts.Count - 1], FirstGamer(localGamers));
        }

        static SignedInGamer FirstGamer(IEnumerable<SignedInGamer> localGamers)
        {
            foreach (SignedInGamer gamer in localGamers)
            {
                return gamer;
            }
            throw new InvalidOperationException("There is no local gamer.");
        }

        static NetworkSession Join(NetworkSession host, SignedInGamer gamer)
        {
            // Only room size and a disposed host are checked here; privateGamerSlots,
            // AllowJoinInProgress and the session's properties do not stop a join in this stub.
            if (host.IsDisposed || host.room.Count >= host.maxGamers)
                throw new NetworkSessionJoinException("The session is full or has ended.");
            return new NetworkSession(host, host.SessionType, host.SessionProperties, gamer);
        }

        /// <summary>
        /// Raises InviteAccepted, as accepting an invite in the Guide would.
        /// </summary>
        public static void AcceptInvite(SignedInGamer gamer)
        {
            if (InviteAccepted != null)
            {
                InviteAccepted(null, new InviteAcceptedEventArgs(gamer));
            }
        }

        /// <summary>
        /// Raises the queued events.
        /// </summary>
        public void Update()
        {
            // XNA's Update also sends and receives network data, and received packets become
            // available only after it. Here SendData puts packets into every inbox at once, and
            // Update just raises queued events; disposing mid-loop leaves the rest queued.
            while (!IsDisposed && events.Count > 0)
                events.Dequeue()();
        }

        /// <summary>
        /// Leaves the room: the others get GamerLeft, and SessionEnded if this was the host.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            room.Remove(this);
            hosts.Remove(this);
            foreach (NetworkSession other in room)
            {
                NetworkGamer gamer = other.gamers[localGamer.Id];
                other.gamers.Remove(gamer.Id);
                other.events.Enqueue(() =>
                {
                    if (other.GamerLeft != null)
                    {
                        other.GamerLeft(other, new GamerLeftEventArgs(gamer));
                    }
                });
                // The host leaving always ends the room in this stub; AllowHostMigration is never
                // read, whereas XNA can hand the session to another gamer when it is set.
                if (IsHost)
                {
                    other.events.Enqueue(() =>
                    {
                        if (other.SessionEnded != null)
                        {
                            other.SessionEnded(other, new NetworkSessionEndedEventArgs());
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Gives every member of the room the packet, from that member's view of the sender.
        /// </summary>
        internal void Deliver(byte senderId, byte[] packet)
        {
            foreach (NetworkSession member in room)
                member.localGamer.inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(member.gamers[senderId], packet));
        }

        void Add(LocalNetworkGamer gamer)
        {
            NetworkGamer view = gamer == localGamer ? gamer : new NetworkGamer(gamer.Id, gamer.Gamertag, gamer.IsHost);
            gamers[view.Id] = view;
            events.Enqueue(() =>
            {
                if (GamerJoined != null)
                {
                    GamerJoined(this, new GamerJoinedEventArgs(view));
                }
            });
        }
    }

    /// <summary>
    /// Eight optional integers published with a session and shared with those who find it.
    /// </summary>
    public class NetworkSessionProperties
    {
        int?[] values = new int?[8];

        public int? this[int index]
        {
            get { return values[index]; }
            set { values[index] = value; }
        }
    }

    public class AvailableNetworkSession
    {
        internal NetworkSession host;

        internal AvailableNetworkSession(NetworkSession host)
        {
            this.host = host;
        }

        public string HostGamertag { get { return host.localGamer.Gamertag; } }
        public NetworkSessionProperties SessionProperties { get { return host.SessionProperties; } }
        public int CurrentGamerCount { get { return host.room.Count; } }
        public int OpenPublicGamerSlots { get { return Math.Max(0, host.maxGamers - host.privateGamerSlots - host.room.Count); } }
    }

    public class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions) : base(sessions) { }

        public void Dispose() { }
    }

    public class NetworkGamer : Gamer
    {
        internal NetworkGamer(byte id, string gamertag, bool isHost)
        {
            Id = id;
            Gamertag = gamertag;
            IsHost = isHost;
        }

        public byte Id { get; private set; }
        public bool IsHost { get; private set; }
        public bool IsLocal { get { return this is LocalNetworkGamer; } }
    }

    /// <summary>
    /// The gamer of this session; what it sends reaches every session of the room, itself included.
    /// </summary>
    public class LocalNetworkGamer : NetworkGamer
    {
        internal Queue<KeyValuePair<NetworkGamer, byte[]>> inbox = new Queue<KeyValuePair<NetworkGamer, byte[]>>();
        NetworkSession session;

        internal LocalNetworkGamer(NetworkSession session, byte id, string gamertag, bool isHost)
            : base(id, gamertag, isHost)
        {
            this.session = session;
        }

        public bool IsDataAvailable { get { return inbox.Count > 0; } }

        /// <summary>
        /// Sends the written bytes and empties the writer.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            MemoryStream stream = (MemoryStream)data.BaseStream;
            session.Deliver(Id, stream.ToArray());
            stream.SetLength(0);
        }

        /// <summary>
        /// Puts the next packet in the reader, at position 0, and returns its length.
        /// </summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet = inbox.Dequeue();
            MemoryStream stream = (MemoryStream)data.BaseStream;
            stream.SetLength(0);
            stream.Write(packet.Value, 0, packet.Value.Length);
            stream.Position = 0;
            sender = packet.Key;
            return packet.Value.Length;
        }
    }

    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { }

        public int Length { get { return (int)BaseStream.Length; } }
        public int Position { get { return (int)BaseStream.Position; } }
    }

    public class NetworkSessionJoinException : Exception
    {
        public NetworkSessionJoinException(string message) : base(message) { }
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        internal GamerJoinedEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; private set; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        internal GamerLeftEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; private set; }
    }

    public class InviteAcceptedEventArgs : EventArgs
    {
        internal InviteAcceptedEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; private set; }
    }

    public class HostChangedEventArgs : EventArgs { }

    public class NetworkSessionEndedEventArgs : EventArgs { }
}
