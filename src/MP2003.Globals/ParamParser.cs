using System;
using System.Collections;

namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// The text form of a client's block type as the blocked-clients table stores it: the set
    /// flags joined by '|' ("Work|Sync"); an empty text is Unblock.
    /// </summary>
    public static class ParamParser
    {
        private const char Separator = '|';

        public static string BlockTypeToString(BlockType blockType)
        {
            ArrayList parts = new ArrayList();
            if ((blockType & BlockType.Work) != 0) parts.Add("Work");
            if ((blockType & BlockType.Sync) != 0) parts.Add("Sync");
            return string.Join(Separator.ToString(), (string[])parts.ToArray(typeof(string)));
        }

        public static BlockType StringToBlockType(string value)
        {
            BlockType result = BlockType.Unblock;
            foreach (string part in value.Split(Separator))
            {
                if (part.Trim().Length > 0) result |= (BlockType)Enum.Parse(typeof(BlockType), part.Trim(), true);
            }
            return result;
        }
    }
}
