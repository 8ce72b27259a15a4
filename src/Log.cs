namespace GatewaySvc
{
    /// <summary>
    /// Журнал событий.
    /// </summary>
    public class Log : PropertyChangedBase
    {
        /// <summary>
        /// Has no members of its own.
        /// </summary>
        public Log()
        {
        }
    }
}
