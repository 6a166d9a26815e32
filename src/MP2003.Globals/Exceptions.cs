using System;

namespace QuaneRen.MP2003.Globals
{
    public class MPException : Exception
    {
        public MPException(string message) : base(message) { }
        public MPException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A failure of the database or of its connection.
    /// </summary>
    public class MPDbException : MPException
    {
        public MPDbException(string message) : base(message) { }
        public MPDbException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Ends the program quietly (the user cancelled, or has already seen the error).
    /// </summary>
    public class AppExitException : Exception
    {
        public AppExitException(string message) : base(message) { }
    }

    public class AppErrorExitException : AppExitException
    {
        public AppErrorExitException() : base("") { }
    }
}
