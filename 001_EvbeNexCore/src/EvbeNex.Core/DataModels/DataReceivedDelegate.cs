using EvbeNex.Core.Enums;

namespace EvbeNex.Core.DataModels
{
    /// <summary>
    /// Raised by the data model when a service has received data of the given command
    /// </summary>
    public delegate void DataReceivedDelegate(WsCommand wsCommand, ApiStatus statusCode);
}
