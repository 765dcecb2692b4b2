/*
 * Two logging hooks taking a message string: a callback delegate and a logger interface.
 */
namespace Pellefen.Complex.Licensing.Utils
{
    public delegate void LogEventAction(string message);

    public interface ILogger
    {
        void WriteMessage(string message);
    }
}
