// A stand-in for the sync engine, a server that commands the cash-desk terminals, which this build
// does not have. It keeps only what the program sees: the running parts and their status texts, a
// TCP port where terminals announce themselves with one line, and commands sent back as text lines.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.SyncService.DataSync;

namespace QuaneRen.MP2003.SyncService.MPSyncManager
{
    public delegate void InfoChangedEventHandler(object sender, InfoEventArgs args);

    public delegate void SyncActionEventHandler(object sender, SyncActionEventArgs args);

    public enum SyncActionType
    {
        RecreateTableTx
    }

    public class InfoEventArgs : EventArgs
    {
        private readonly RoleType role;
        private readonly string info;

        public InfoEventArgs(RoleType role, string info)
        {
            this.role = role;
            this.info = info;
        }

        public RoleType Role
        {
            get { return role; }
        }

        public string Info
        {
            get { return info; }
        }
    }

    public class SyncActionEventArgs : EventArgs
    {
        private readonly SyncActionType actionType;
        private readonly bool isSuccessful;

        public SyncActionEventArgs(SyncActionType actionType, bool isSuccessful)
        {
            this.actionType = actionType;
            this.isSuccessful = isSuccessful;
        }

        public SyncActionType ActionType
        {
            get { return actionType; }
        }

        public bool IsSuccessful
        {
            get { return isSuccessful; }
        }
    }

    /// <summary>
    /// One sync service per process: every instance sees the same state and terminals. A terminal
    /// is a TCP connection to the sync port that sends
    /// "SystemID;SalesArea;SalesAreaRequest;SystemName;CashierName;StatusText"; a later line
    /// replaces its entry, a malformed one ends the connection.
    /// </summary>
    public class SyncManager
    {
        public enum SyncCommandType
        {
            Background,
            SERVER_BROADCAST,
            UpdateVariable,
            SyncClientList
        }

        private const string Running = "работает";

        // The parts in the order of Start's tables: sync, pump, sales-area manager, with the role
        // of their status, the caption of their log line and the first code of their log range.
        // The status text follows the caption ("Синхронизация: работает").
        private static readonly RoleType[] roles = { RoleType.DataClient, RoleType.SalesPump, RoleType.SalesAreaManager };
        private static readonly string[] captions = { CultureStrings.ClientInfoCaption, CultureStrings.PumpInfoCaption, CultureStrings.SAreaMgrInfoCaption };
        private static readonly int[] eventCodes = { 300, 700, 1900 };

        // Guards all the state below. Keys: the connections; values: their MPClientsInfo, null
        // until the first line.
        private static readonly Hashtable terminals = new Hashtable();
        private static readonly bool[] started = new bool[3];
        private static TcpListener listener;
        private static bool running;

        public event InfoChangedEventHandler InfoChanged;
        public event SyncActionEventHandler SyncAction;

        public bool IsRunning
        {
            get { lock (terminals) return running; }
        }

        public void Start(Hashtable sync, Hashtable pump, Hashtable saMgrPump, Hashtable processing, Hashtable samRequest, SyncStartType startType)
        {
            if (sync != null)
            {
                TcpListener server = new TcpListener(IPAddress.Any, Convert.ToInt32(sync[DBConst.SyncPort]));
                server.Start();
                lock (terminals)
                {
                    listener = server;
                }
                Thread accept = new Thread(Accept);
                accept.IsBackground = true;
                accept.Start(server);
            }
            Hashtable[] tables = { sync, pump, saMgrPump };
            lock (terminals)
            {
                running = true;
                for (int i = 0; i < tables.Length; i++)
                    started[i] = tables[i] != null;
            }
            for (int i = 0; i < tables.Length; i++)
            {
                if (tables[i] != null)
                    ReportState(i, Running);
            }
            if (startType == SyncStartType.Reset && SyncAction != null)
                SyncAction(this, new SyncActionEventArgs(SyncActionType.RecreateTableTx, true));
        }

        public void Stop()
        {
            bool[] stopped;
            lock (terminals)
            {
                running = false;
                if (listener != null)
                    listener.Stop();
                listener = null;
                foreach (TcpClient client in terminals.Keys)
                    client.Close();
                terminals.Clear();
                stopped = (bool[])started.Clone();
                Array.Clear(started, 0, started.Length);
            }
            for (int i = 0; i < stopped.Length; i++)
            {
                if (stopped[i])
                    ReportState(i, CultureStrings.SyncStopped);
            }
        }

        /// <summary>
        /// Writes one line to every connected terminal: the command type, then "key=value" per
        /// argument. A list is written as its items joined by ','; a ClientBlockType item as
        /// ClientID:SAreaID:BlockType, a RemoteClient as entryName:connParam:channelType.
        /// </summary>
        public void PostCommand(SyncCommandType type, Hashtable args)
        {
            StringBuilder line = new StringBuilder(type.ToString());
            foreach (DictionaryEntry arg in args)
                line.Append(' ').Append(arg.Key).Append('=').Append(Format(arg.Value));
            byte[] data = Encoding.UTF8.GetBytes(line.Append('\n').ToString());
            lock (terminals)
            {
                foreach (TcpClient client in terminals.Keys)
                {
                    try
                    {
                        client.GetStream().Write(data, 0, data.Length);
                    }
                    catch (Exception)
                    {
                        // The terminal has gone; its reader removes it.
                    }
                }
            }
        }

        /// <summary>
        /// A snapshot of the terminals that have announced themselves.
        /// </summary>
        public IMPClientsList ClientsList
        {
            get
            {
                Hashtable list = new Hashtable();
                lock (terminals)
                {
                    foreach (MPClientsInfo info in terminals.Values)
                    {
                        if (info != null)
                            list[new ClientKey(info.clientID, (string)info.clientInfo[SyncConst.ClientInfo.SalesArea])] = info;
                    }
                }
                return new Snapshot(list);
            }
        }

        private class Snapshot : IMPClientsList
        {
            private readonly Hashtable clientsList;

            public Snapshot(Hashtable clientsList)
            {
                this.clientsList = clientsList;
            }

            public Hashtable ClientsList
            {
                get { return clientsList; }
            }
        }

        private void ReportState(int part, string state)
        {
            Log.Write(captions[part] + state, Log.MessageType.Info, MPLogInfoHolder.GetLogInfo((LogEventCodes.DataServer)eventCodes[part]));
            if (InfoChanged != null)
                InfoChanged(this, new InfoEventArgs(roles[part], state));
        }

        private static string Format(object value)
        {
            ArrayList list = value as ArrayList;
            if (list == null)
                return Convert.ToString(value);
            string[] items = new string[list.Count];
            for (int i = 0; i < items.Length; i++)
            {
                if (list[i] is ClientBlockType)
                {
                    ClientBlockType block = (ClientBlockType)list[i];
                    items[i] = block.clientKey.ClientID + ":" + block.clientKey.SAreaID + ":" + ParamParser.BlockTypeToString(block.blockType);
                }
                else
                {
                    RemoteClient client = (RemoteClient)list[i];
                    items[i] = client.entryName + ":" + client.connParam + ":" + client.channelType;
                }
            }
            return string.Join(",", items);
        }

        private static void Accept(object state)
        {
            TcpListener server = (TcpListener)state;
            try
            {
                while (true)
                {
                    TcpClient client = server.AcceptTcpClient();
                    lock (terminals)
                    {
                        if (listener != server)
                        {
                            client.Close();
                            return;
                        }
                        terminals[client] = null;
                    }
                    Thread reader = new Thread(Read);
                    reader.IsBackground = true;
                    reader.Start(client);
                }
            }
            catch (Exception)
            {
                // Stop closed the listener.
            }
        }

        private static void Read(object state)
        {
            TcpClient client = (TcpClient)state;
            try
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] fields = line.Split(';');
                    MPClientsInfo info = new MPClientsInfo();
                    info.clientID = int.Parse(fields[0]);
                    info.clientInfo[SyncConst.ClientInfo.SalesArea] = int.Parse(fields[1]).ToString();
                    info.clientInfo[SyncConst.ClientInfo.SalesAreaRequest] = fields[2];
                    info.clientInfo[SyncConst.ClientInfo.SystemName] = fields[3];
                    info.clientInfo[SyncConst.ClientInfo.CashierName] = fields[4];
                    info.clientInfo[SyncConst.ClientInfo.StatusText] = fields[5];
                    lock (terminals)
                    {
                        if (terminals.ContainsKey(client))
                            terminals[client] = info;
                    }
                }
            }
            catch (Exception)
            {
                // A malformed line, or the connection was closed.
            }
            lock (terminals)
            {
                terminals.Remove(client);
            }
            client.Close();
        }
    }
}
