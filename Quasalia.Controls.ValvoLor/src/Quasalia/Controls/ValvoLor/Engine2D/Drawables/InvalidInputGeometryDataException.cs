/*
 * A separate exception type that callers can catch on its own; its three constructors pass no
 * message, a message, or a message with an inner exception to ApplicationException.
 */
using System;

namespace Quasalia.Controls.ValvoLor.Engine2D.Drawables
{
    public class InvalidInputGeometryDataException : ApplicationException
    {
        public InvalidInputGeometryDataException()
        {
        }

        public InvalidInputGeometryDataException(String msg)
            : base(msg)
        {
        }

        public InvalidInputGeometryDataException(String msg, Exception inner)
            : base(msg, inner)
        {
        }
    }
}
