/*
 * Request verbs for calls; Get is the zero default value.
 */
namespace EvbeNex.Core.Enums
{
    public enum RequestMethod
    {
        Get,
        Post,
        Put,
        Delete
    }
}
