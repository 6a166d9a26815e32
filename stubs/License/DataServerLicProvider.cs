// Stand-in for a licence server that always refuses: this only names the system a licence
// would be asked for.

namespace QuaneRen.MP2003.Globals.License
{
    public class DataServerLicProvider
    {
        public int SystemID
        {
            get { return (int)SystemType.DataSrv; }
        }
    }
}
