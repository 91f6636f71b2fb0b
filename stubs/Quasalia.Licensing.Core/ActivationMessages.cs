// Stand-in for the activation request and response types sent to and from the activation server.
// Their public properties are the JSON fields on the wire.
using System;

namespace Quasalia.Licensing.Core
{
    public enum ActivationFailureReason
    {
        Unknown,
        InvalidSerialKey
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message, Exception inner, ActivationFailureReason reason) : base(message, inner)
        {
            Reason = reason;
        }

        public ActivationFailureReason Reason { get; private set; }
    }

    public class ActivationRequest
    {
        public ActivationRequest(string serialKey, string username, string password, string machineId)
        {
            SerialKey = serialKey;
            Username = username;
            Password = password;
            MachineId = machineId;
            Activate = true;
        }

        public string SerialKey { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string MachineId { get; set; }
        public bool Activate { get; set; }
    }

    public class ActivationResponse
    {
        public ActivationResponse()
        {
        }

        public ActivationResponse(ActivationException exception)
        {
            Success = false;
            ActivationErrorMessage = exception.Message;
        }

        public bool Success { get; set; }
        public string ActivationErrorMessage { get; set; }
        public string DesignTimeLicense { get; set; }
    }

    public class LookupUserRequest
    {
        public LookupUserRequest(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class LookupUserResponse
    {
        public bool HasUserAccount { get; set; }
    }

    public class HelloResponse
    {
    }
}
