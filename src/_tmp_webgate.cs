namespace QuaneRen.MP2003.WebGate
{
    public enum PoolMode { Synchronous, Asynchronous }
    public class ServiceSettings
    {
        public string HttpProviderID; public System.Net.IPAddress[] IPFilter; public PoolMode Mode; public string[] PluginIDList;
        public System.Collections.Generic.KeyValuePair<string,int>[] PluginTypeList; public int PoolSize, ServerPort, QueueSize;
    }
}
