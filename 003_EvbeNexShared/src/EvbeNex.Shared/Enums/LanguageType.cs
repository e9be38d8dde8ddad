/*
 * Languages the app can show: Vietnamese, which is 0, or English.
 */
namespace EvbeNex.Shared.Enums
{
    public enum LanguageType
    {
        Vietnamese,
        English
    }
}
