using System.Windows.Forms;

namespace SyviRen
{
    public class Arcaze
    {
    } // public class Arcaze
} // namespace SyviRen
