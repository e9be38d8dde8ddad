using EvbeNex.Core.Enums;

namespace EvbeNex.Core.Constants
{
    /// <summary>
    /// Results of the service calls that answer with an ApiStatus
    /// </summary>
    public static class ResultCode
    {
        public const ApiStatus OK = ApiStatus.Success;
    }
}
