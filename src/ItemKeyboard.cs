namespace SyviRen
{
    /// <summary>
    /// One keyboard step. The low three bits of each command give its data length, as
    /// MacroItem.ReadBuffer reads it: Keycode carries the modifier and the scan code, NoKeycode
    /// nothing, QCounter the up modifier, up scan code, down modifier and down scan code.
    /// </summary>
    public class ItemKeyboard : MacroItem
    {
        public enum Commands
        {
            Keycode = 0x12,
            NoKeycode = 0x20,
            QCounter = 0x34
        }

        public ItemKeyboard()
        {
        }

        public ItemKeyboard(Commands command, byte[] data, int length) : base((byte)command, data, length)
        {
        }

        private KeyCode Key(int index)
        {
            KeyCode keyCode = new KeyCode();
            keyCode.Modifier = Data[index];
            keyCode.ScanCode = Data[index + 1];
            return keyCode;
        }

        public override string ToString()
        {
            switch ((Commands)Command)
            {
                case Commands.Keycode:
                    return "Key " + Key(0) + "; ";
                case Commands.NoKeycode:
                    return "No key; ";
                case Commands.QCounter:
                    return "Counter up " + Key(0) + ", down " + Key(2) + "; ";
                default:
                    return "Command " + Command.ToString("X2") + "; ";
            }
        }
    }
}
