/*
 * Declares FrameEvent, a delegate type with no arguments and no return value.
 */
namespace SylaLio
{
    public delegate void FrameEvent();
}
