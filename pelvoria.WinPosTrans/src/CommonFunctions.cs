/*
 * Declares Win32 GetSystemMenu and RemoveMenu from User32.dll as static P/Invoke methods.
 */
using System.Runtime.InteropServices;
namespace pelvoria.WinPosTrans
{
    public class CommonFunctions
    {
        [DllImport("User32.dll")]
        public static extern int GetSystemMenu(int hWnd, int bRevert);
        [DllImport("User32.dll")]
        public static extern int RemoveMenu(int hMenu, int nPosition, int wFlags);
        public CommonFunctions()
        {
        }
    }
}
