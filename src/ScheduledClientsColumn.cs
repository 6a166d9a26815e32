using System;
using System.Windows.Forms;
using QuaneRen.Globals.DataGridStyles;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// The channel column of the scheduled clients grid: the table stores the ChannelType name,
    /// the column shows it readably.
    /// </summary>
    internal class ScheduledClientsColumn : ColoredTextBoxColumn
    {
        /// <summary>The channels a client can use, in the order the client dialog offers them.</summary>
        internal static readonly ChannelType[] Channels = { ChannelType.Tcp, ChannelType.Udp, ChannelType.RAS, ChannelType.Shares, ChannelType.Multimap };
        internal static readonly string[] ChannelNames = { "TCP/IP", "UDP", "RAS", "Общие папки", "Multimap" };

        /// <summary>The readable name of a stored channel; a value that names no channel stays as it is.</summary>
        internal static object GetChannelName(object value)
        {
            ChannelType channel;
            if (value == DBNull.Value || !Enum.TryParse(Convert.ToString(value), true, out channel))
                return value;
            int index = Array.IndexOf(Channels, channel);
            return index < 0 ? channel.ToString() : ChannelNames[index];
        }

        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
            return GetChannelName(base.GetColumnValueAtRow(source, rowNum));
        }
    }
}
