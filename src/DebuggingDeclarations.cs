/*
 * Declares the kernel32 FormatMessage call and its flag for looking up message text in the system
 * message table.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SyviRen
{
    internal sealed class DebuggingDeclarations
    {
        public const short FORMAT_MESSAGE_FROM_SYSTEM = 0x1000;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int FormatMessage(int dwFlags, ref long lpSource,
            int dwMessageId, int dwLanguageId,
            StringBuilder lpBuffer, int nSize,
            int Arguments);

    } // internal sealed class DebuggingDeclarations
} // namespace SyviRen
