/*
 * Declares a delegate type for callbacks that take one string message.
 */
namespace SylaLio
{
    public delegate void OnStringDelegate(string message);
}
