/*
 * A serializable exception type whose four constructors each pass their arguments straight to
 * Exception.
 */
using System;
using System.Runtime.Serialization;

namespace QuaneRen.MP2003.DataServer
{
    [Serializable]
    public class MPDataServerException:Exception
    {
        /// <summary>
        /// Used when a serialized instance is rebuilt; the class adds no fields, so the base
        /// constructor restores all state.
        /// </summary>
        public MPDataServerException(SerializationInfo si, StreamingContext ctx) : base(si, ctx) { }
        public MPDataServerException() : base() { }
        public MPDataServerException(string message)
            : base(message)
        { }
        public MPDataServerException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
