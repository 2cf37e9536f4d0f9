/*
 * Gives the Windows WM_CLOSE message value a typed name for command parameters.
 */
namespace QuaraNix
{
    public enum WM_SYSCOMMAND_WPARAM
    {
        WM_CLOSE = 0x0010,
    }
}
