/*
 * Tags that OutputManager uses to filter stored messages by kind.
 */
namespace OutputManager
{
    public enum Level
    {
        USER,
        WARNING,
        ERROR,
        DEBUG,
        TXT
    };
}
