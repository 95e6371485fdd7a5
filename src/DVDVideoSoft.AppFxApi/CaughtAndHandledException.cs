using System;

namespace DVDVideoSoft.AppFxApi
{
    /// <summary>
    /// Thrown to end the program when the error has already been reported to the user; the
    /// start-up code then exits without showing anything more.
    /// </summary>
    public class CaughtAndHandledException : Exception
    {
    }
}
