// Stand-in for a licence server that always refuses: no licence is ever valid.

namespace QuaneRen.Globals.License
{
    public class MPLicenseEx
    {
        /// <summary>
        /// The valid licences of the system: always none.
        /// </summary>
        public object[] GetValidLicProviders(int systemID)
        {
            return new object[0];
        }
    }
}
