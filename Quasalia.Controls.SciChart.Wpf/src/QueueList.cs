/*
 * An internal exception type that carries only a caller-supplied message.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal class QueueList : System.Exception
    {
        /// <summary>
        /// Hands the message unchanged to the base System.Exception.
        /// </summary>
        public QueueList(string message) : base(message)
        {
        }
    }
}
