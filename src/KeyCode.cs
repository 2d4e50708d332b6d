namespace SyviRen
{
    /// <summary>
    /// A key as the keyboard report sends it: ScanCode is the USB HID usage id (A = 0x04) and
    /// Modifier the HID modifier byte (bit 0 left Ctrl, 1 left Shift, 2 left Alt, 3 left GUI,
    /// bits 4 to 7 the right ones).
    /// </summary>
    public class KeyCode
    {
        public int ScanCode;
        public int Modifier;

        /// <summary>
        /// The names of the modifiers held, then the key's name, joined with '+', e.g. "LShift+A";
        /// the names come from the key layout of Keyboard.
        /// </summary>
        public override string ToString()
        {
            string text = "";
            for (int bit = 0; bit < 8; bit++)
            {
                if ((Modifier & (1 << bit)) != 0)
                {
                    text += Keyboard.KeyName(Keyboard.FirstModifier + bit) + "+";
                }
            }
            if (ScanCode == 0)
            {
                return text.TrimEnd('+');
            }
            return text + Keyboard.KeyName(ScanCode);
        }
    }
}
