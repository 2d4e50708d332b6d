namespace SyviRen
{
    /// <summary>
    /// One gamepad step. The low three bits of each command give its data length, as
    /// MacroItem.ReadBuffer reads it: one position for X, Y, Z or R, one button number (1 to 32),
    /// or the X and Y positions for ButtonXY.
    /// </summary>
    public class ItemGamepad : MacroItem
    {
        public enum Commands
        {
            ButtonX = 0x21,
            ButtonY = 0x31,
            Z = 0x41,
            R = 0x51,
            Button = 0x61,
            ButtonXY = 0x72
        }

        // The positions are axis values of the gamepad report, whose logical range is 0 to 255.
        public enum PositionX
        {
            Left = 0x00,
            Mid = 0x80,
            Right = 0xFF
        }

        public enum PositionY
        {
            Up = 0x00,
            Mid = 0x80,
            Down = 0xFF
        }

        public enum PositionZ
        {
            Up = 0x00,
            Down = 0xFF
        }

        public enum PositionR
        {
            Up = 0x00,
            Down = 0xFF
        }

        public ItemGamepad()
        {
        }

        public ItemGamepad(byte command, byte[] data, int length) : base(command, data, length)
        {
        }

        public override string ToString()
        {
            switch ((Commands)Command)
            {
                case Commands.ButtonX:
                    return "X " + (PositionX)Data[0] + "; ";
                case Commands.ButtonY:
                    return "Y " + (PositionY)Data[0] + "; ";
                case Commands.ButtonXY:
                    return "XY " + (PositionX)Data[0] + "/" + (PositionY)Data[1] + "; ";
                case Commands.Z:
                    return "Z " + (PositionZ)Data[0] + "; ";
                case Commands.R:
                    return "R " + (PositionR)Data[0] + "; ";
                case Commands.Button:
                    return "Button " + Data[0] + "; ";
                default:
                    return "Command " + Command.ToString("X2") + "; ";
            }
        }
    }
}
