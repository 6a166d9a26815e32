// A stand-in for the sync engine, a server that commands the cash-desk terminals, which this build
// does not have: the list of connected terminals that SyncManager.ClientsList hands out.
using System.Collections;

namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// The connected terminals: ClientKey to MPClientsInfo.
    /// </summary>
    public interface IMPClientsList
    {
        Hashtable ClientsList { get; }
    }
}

namespace QuaneRen.MP2003.SyncService.DataSync
{
    /// <summary>
    /// What a terminal told about itself: its ID and the texts keyed by the SyncConst.ClientInfo
    /// names (SalesArea, SalesAreaRequest, SystemName, CashierName, StatusText).
    /// </summary>
    public class MPClientsInfo
    {
        public int clientID;
        public readonly Hashtable clientInfo = new Hashtable();
    }
}
