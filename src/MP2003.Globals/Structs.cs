using System;

namespace QuaneRen.MP2003.Globals
{
    public struct DBParam
    {
        public DBType DBType;
        public string ServerLocation;
        public string DBName;
        public string Login;
        public string Password;
    }

    public struct DBParamMaxPool
    {
        public DBType DBType;
        public string ServerLocation;
        public string DBName;
        public string Login;
        public string Password;
        public int MaxPoolSize;
    }

    /// <summary>
    /// The archive (cleaning) schedule: from DayStartFrom on, every PeriodVal days, weeks or
    /// months at the time of day of StartAtTime; StartAtDay is the day of the week (1 = Monday)
    /// or of the month.
    /// </summary>
    public struct ScheduleParam
    {
        public DateTime DayStartFrom;
        public DateTime StartAtTime;
        public byte StartAtDay;
        public PeriodType PeriodTp;
        public byte PeriodVal;
    }

    public struct ClientBlockType
    {
        public ClientKey clientKey;
        public BlockType blockType;
    }

    /// <summary>
    /// A terminal of the scheduled sync: its name, connection parameter and channel.
    /// </summary>
    public class RemoteClient
    {
        public string entryName;
        public string connParam;
        public ChannelType channelType;
    }

    /// <summary>
    /// A client terminal: its ID and sales area. Two keys with the same pair are equal.
    /// </summary>
    public class ClientKey
    {
        private readonly int clientID;
        private readonly string sAreaID;

        public ClientKey(int clientID, string sAreaID)
        {
            this.clientID = clientID;
            this.sAreaID = sAreaID;
        }

        public int ClientID
        {
            get { return clientID; }
        }

        public string SAreaID
        {
            get { return sAreaID; }
        }

        public override bool Equals(object obj)
        {
            ClientKey other = obj as ClientKey;
            return other != null && other.clientID == clientID && other.sAreaID == sAreaID;
        }

        public override int GetHashCode()
        {
            return clientID ^ (sAreaID == null ? 0 : sAreaID.GetHashCode());
        }
    }
}
