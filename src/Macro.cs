/*
 * Holds one macro's settings and steps, and converts them to and from a byte buffer. Most settings
 * are bit fields in the config word: trigger in bits 0–2, HID type in bits 4–5, the last-macro
 * flag in bit 8, the USB interface number in bits 12–15, and for MacroKeyboard the input type in
 * bits 16–19. WriteDescriptor and ReadDescriptor move a fixed 14-byte header. WriteBuffer and
 * ReadMacroItems move the step list, an End byte and a zero-terminated description, found at the
 * address in MacroPtr. ReadDescriptor empties the steps, so ReadMacroItems must run after it to
 * refill them.
 */
using System;
using System.Collections.Generic;

namespace SyviRen
{
    public class Macro
    {
        /// <summary>
        /// Bytes written by WriteDescriptor: 1 + 1 + 2 + 2 + 4 + 4 = 14.
        /// </summary>
        public const int DescriptorSize = 14;

        private uint usbInterfaceNum;
        private uint input;
        private uint delay;
        private uint pulse;
        protected uint config;

        /// <summary>
        /// Buffer address where this macro's step data starts. WriteBuffer sets it and
        /// WriteDescriptor stores it, so WriteBuffer must run first. ReadMacroItems starts reading
        /// from it.
        /// </summary>
        public uint MacroPtr;
        public uint KeyMask;
        public uint Port;
        public List<MacroItem> MacroItemList = new List<MacroItem>(5);

        /// <summary>
        /// Display names for the inputs. Input is a 1-based index into this array. A plain Macro
        /// has one entry, and MacroKeyboard.Type replaces the array.
        /// </summary>
        protected string[] inputs = new string[] { "Leer" };
        private string description = "";

        public Macro()
        {
            description = "";
        }

        public uint Pulse
        {
            get { return pulse; }
            set { pulse = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string[] Inputs
        {
            get { return inputs; }
        }

        public enum Attributes
        {
            /// <summary>
            /// Bit 8 (0x100) of config marks the final descriptor in a sequence. WriteDescriptor
            /// sets or clears it, and ReadDescriptor reports it.
            /// </summary>
            LastMacro = 256,
        }

        public Triggers Trigger
        {
            // Bits 0–2 of config. The setter clears those bits and ORs in the value, leaving the
            // other fields untouched.
            get { return (Triggers)(config & (uint)Triggers.Mask); }
            set { config = (config & ~(uint)Triggers.Mask) | (uint)value; }
        }

        public HIDTypes HidType
        {
            // Bits 4–5 of config, updated the same way as Trigger.
            get { return (HIDTypes)(config & (uint)HIDTypes.Mask); }
            set { config = (config & ~(uint)HIDTypes.Mask) | (uint)value; }
        }

        public uint UsbInterfaceNum
        {
            // Bits 12–15 of config, so the getter returns at most 15.
            get { return (config & 0xF000) >> 12; }
            set
            {
                usbInterfaceNum = value;
                config &= ~((uint)0xF000);
                // Only values 0–15 fit the field; for example, 2 yields config bits 0x2000.
                config |= (value << 12);
            }
        }

        public uint Config
        {
            get { return config; }
            set { config = value; }
        }

        public uint Delay
        {
            get { return delay; }
            set
            {
                // A pulse above delay means the pulse is switched off (see PulseBool). The new
                // delay keeps it off by putting pulse one higher, and the minimum of 3 is not
                // applied. For example, with pulse 11 and delay 10, setting 20 gives delay 20 and
                // pulse 21.
                if (pulse > delay)
                {
                    pulse = value + 1;
                    delay = value;
                    return;
                }
                delay = value;
                // Otherwise delay is at least 3 and pulse becomes three quarters of it, truncated.
                // Setting 10 gives pulse 7; setting 2 gives delay 3 and pulse 2.
                if (delay < 3)
                {
                    delay = 3;
                }
                pulse = (uint)(delay * 0.75);
            }
        }

        public bool PulseBool
        {
            get
            {
                // The pulse counts as on while it is shorter than the delay.
                return (pulse < delay);
            }
            set
            {
                if (value)
                {
                    // Pulse 2 with a delay of at least 3 keeps pulse below delay, so the getter
                    // then reads true.
                    pulse = 2;
                    if (delay < 3)
                    {
                        delay = 3;
                    }
                }
                else
                {
                    // One above delay makes pulse exceed delay, and the Delay setter preserves
                    // that state.
                    pulse = delay + 1;
                }
            }
        }

        public enum Triggers
        {
            /// <summary>
            /// Trigger values live in config bits 0–2; Mask selects that field.
            /// </summary>
            Mask = 0x07,
            Repeat = 0x00,
            RisingEdge = 0x01,
            FallingEdge = 0x02,
            Endless = 0x04,
        }


        public enum HIDTypes
        {
            Mask = 0x30,
            Keyboard = 0x10,
            Gamepad = 0x20
        }

        public uint Input
        {
            get { return input; }
            set
            {
                // Only the low 16 bits are kept, so 0x12345 becomes 0x2345.
                input = (ushort)value;
            }
        }

        public void SetInputsToComboBox(System.Windows.Forms.DataGridViewComboBoxCell comboBoxCell)
        {
            comboBoxCell.Items.Clear();
            comboBoxCell.Items.AddRange(inputs);
        }

        public string GetPortString()
        {
            // Input is unsigned, so Input 0 wraps Input - 1 to a huge value and returns the empty
            // string, as does any index past the array.
            if (Input - 1 < Inputs.Length)
            {
                return Inputs[Input - 1];
            }
            return "";
        }

        public string GetInterfaceString()
        {
            switch (HidType)
            {
                case HIDTypes.Keyboard:
                    return "Keyboard";
                case HIDTypes.Gamepad:
                    return "Gamepad";
                default:
                    return "";
            }
        }

        public string GetEventString()
        {
            switch (Trigger)
            {
                case Triggers.RisingEdge:
                    return "rising edge";
                case Triggers.FallingEdge:
                    return "falling edge";
                case Triggers.Endless:
                    return "endless";
                case Triggers.Repeat:
                    return "repeat";
                default:
                    return "";
            }
        }

        public string GetPulseString()
        {
            if (pulse < delay) return "yes";
            return "no";
        }

        public uint SetInput(string strInput)
        {
            // Falls back to the first input when no name matches; a match stores its 1-based
            // position.
            Input = 1;
            for (uint i = 0; i < Inputs.Length; i++)
            {
                if (strInput == Inputs[i])
                {
                    Input = i + 1;
                    break;
                }
            }
            return Input;
        }

        public void Clear()
        {
            MacroItemList.Clear();
        }

        public void AddStep(byte Command, byte[] Data, int len)
        {
            MacroItemList.Add(new MacroItem(Command, Data, len));
        }

        public string ToString(bool full)
        {
            string txt = "";
            // With full set, a brace-enclosed header of the numeric fields (config, key mask and
            // pointer in hex) and the quoted description come first. The step texts follow in
            // either case.
            if (full)
            {

                txt = "{";
                txt += "Period:" + Delay.ToString() + ",";
                txt += "Pulse:" + Pulse.ToString() + ",";
                txt += "Config:" + Config.ToString("X8") + ",";
                txt += "Port:" + Port.ToString() + ",";
                txt += "KeyMsk:" + KeyMask.ToString("X8") + ",";
                txt += "MacroPtr:" + MacroPtr.ToString("X4") + ",";
                txt += "Input:" + Input.ToString();
                txt += "}";
                txt += ";'" + description + "';";
            }
            for (int i = 0; i < MacroItemList.Count; i++)
            {
                txt += MacroItemList[i].ToString();
            }
            return txt;
        }

        // For Initialisation after RESET
        public int WriteDescriptor(Buffer b, bool last)
        {
            // The written config has its last-macro bit replaced by the caller's flag, while the
            // stored Config stays unchanged.
            uint conf = Config & ~(uint)Macro.Attributes.LastMacro;
            conf |= last ? ((uint)Macro.Attributes.LastMacro) : 0;
            // Field order and widths must match ReadDescriptor. The sum of the write results is
            // returned.
            return b.WriteUInt8((int)UsbInterfaceNum)
                + b.WriteUInt8((int)Input)
                + b.WriteUInt16((int)Delay)
                + b.WriteUInt16((int)Pulse)
                + b.WriteUInt32((int)conf)
                + b.WriteUInt32((int)MacroPtr);
        }


        public int WriteBuffer(Buffer b)
        {
            int macroLen = 0;
            // Step data starts at the buffer's current write position.
            MacroPtr = (uint)b.WritePos;
            for (int i = 0; i < MacroItemList.Count; i++)
            {
                macroLen += MacroItemList[i].WriteBuffer(b);
            }
            // End (0) closes the step list, and ReadMacroItems stops on it.
            macroLen += b.WriteUInt8((int)Commands.End);
            for (int i = 0; i < description.Length; i++)
            {
                // Each description character is written as one byte, followed by a zero
                // terminator.
                macroLen += b.WriteUInt8(description[i]);
            }
            macroLen += b.WriteUInt8(0);
            return macroLen;
        }

        public int WriteBuffer(int addr, Buffer b)
        {
            b.WritePos = addr;
            return WriteBuffer(b);
        }

        public enum Commands
        {
            End = 0
        }

        public bool ReadDescriptor(Buffer b)
        {
            // Reads the fields in the order WriteDescriptor writes them.
            UsbInterfaceNum = (uint)b.ReadUInt8();
            Input = (uint)b.ReadUInt8();
            // Delay goes through its setter, which may change pulse and raise a delay below 3.
            // Pulse is assigned afterwards so the stored pulse wins.
            Delay = (uint)b.ReadUInt16();
            Pulse = (uint)b.ReadUInt16();
            uint conf = (uint)b.ReadUInt32();
            Config = conf;
            MacroPtr = (uint)b.ReadUInt32();
            // Steps are dropped here; ReadMacroItems reloads them from MacroPtr.
            MacroItemList.Clear();
            // True when the last-macro bit is set, which tells the caller to stop reading
            // descriptors.
            return ((conf & (uint)Macro.Attributes.LastMacro) != 0);

        }
        /// <summary>
        /// A base macro reads no steps; MacroKeyboard overrides this.
        /// </summary>
        public virtual void ReadMacroItems(Buffer b)
        {
        }

        public int WriteDescriptor(int addr, Buffer b, bool last)
        {
            b.WritePos = addr;
            return WriteDescriptor(b, last);
        }

        public int GetMacroSize()
        {
            // Counts one byte per description character plus each item's size. The End byte and
            // the terminator written by WriteBuffer are not included.
            int size = description.Length;
            for (int i = 0; i < MacroItemList.Count; i++)
            {
                size += MacroItemList[i].GetItemSize();
            }
            return size;
        }
    }

    public class MacroKeyboard : Macro
    {
        public MacroKeyboard.Types Type
        {
            // Bits 16–19 of config.
            get { return (MacroKeyboard.Types)(config & (uint)MacroKeyboard.Types.Mask); }
            set
            {
                config = (config & ~(uint)MacroKeyboard.Types.Mask) | (uint)value;
                // Changing the type swaps the input names: 40 single pins for Button, 20 pin pairs
                // for Counter. Any other value keeps the current list.
                switch (value)
                {
                    case Types.Button: inputs = new string[] { 
                                "A01", "A02", "A03", "A04", "A05", "A06", "A07", "A08", "A09", "A10", "A11", "A12", "A13", "A14", "A15", "A16", "A17", "A18", "A19", "A20", 
                                "B01", "B02", "B03", "B04", "B05", "B06", "B07", "B08", "B09", "B10", "B11", "B12", "B13", "B14", "B15", "B16", "B17", "B18", "B19", "B20" }; 
                        break;
                    case Types.Counter: inputs = new string[] { 
                                "A01/A02", "A03/A04", "A05/A06", "A07/A08", "A09/A10", "A11/A12", "A13/A14", "A15/A16", "A17/A18", "A19/A20", 
                                "B01/B02", "B03/B04", "B05/B06", "B07/B08", "B09/B10", "B11/B12", "B13/B14", "B15/B16", "B17/B18", "B19/B20" }; 
                        break;
                }
            }
        }

        public MacroKeyboard(MacroKeyboard.Types type)
        {
            Type = type;
        }

        public MacroKeyboard(Macro macro)
        {
            UsbInterfaceNum = macro.UsbInterfaceNum;
            Input = macro.Input;
            // Delay is copied before Pulse so the source's pulse overrides whatever the Delay
            // setter derives.
            Delay = macro.Delay;
            Pulse = macro.Pulse;

            MacroPtr = macro.MacroPtr;
            KeyMask = macro.KeyMask;
            Port = macro.Port;
            // Config is copied whole, which rewrites the interface bits set above with the same
            // source bits.
            Config = macro.Config;

            Description = macro.Description;
            // The list is shared with the source macro, so steps added through either macro appear
            // in both.
            MacroItemList = macro.MacroItemList;
            // Setting Type again rebuilds inputs for the copied type.
            Type = (Types)(macro.Config & (uint)MacroKeyboard.Types.Mask);
        }

        public void AddKeyPressed(KeyCode keyCode)
        {
            byte[] data = new byte[2];
            data[0] = (byte)keyCode.Modifier;
            data[1] = (byte)keyCode.ScanCode;
            MacroItemList.Add(new ItemKeyboard(ItemKeyboard.Commands.Keycode, data, data.Length));
        }

        public void AddNoKey()
        {
            // NoKeycode carries no data: a one-byte array passed with length 0.
            MacroItemList.Add(new ItemKeyboard(ItemKeyboard.Commands.NoKeycode, new byte[1], 0));
        }


        public void AddCounter(KeyCode keyCodeUp, KeyCode keyCodeDown)
        {
            // Data holds the up key's modifier and scan code, then the down key's.
            byte[] data = new byte[4];
            data[0] = (byte)keyCodeUp.Modifier;
            data[1] = (byte)keyCodeUp.ScanCode;
            data[2] = (byte)keyCodeDown.Modifier;
            data[3] = (byte)keyCodeDown.ScanCode;
            MacroItemList.Add(new ItemKeyboard(ItemKeyboard.Commands.QCounter, data, data.Length));
        }

        public enum Types
        {
            /// <summary>
            /// Input type in config bits 16–19.
            /// </summary>
            Mask = 0x0F0000,
            Button = 0x010000,
            Counter = 0x020000
        }

        // Macro Flags
        public enum ConfigBit
        {
            /// <summary>
            /// Step size field in config bits 20–23, which gives a mask of 0xF00000.
            /// </summary>
            StepSizePos = 20,
            StepSizeMsk = (0x0F << StepSizePos)
        }

        /// <summary>
        /// The cells of a macro's grid row; cell 0 holds the icon.
        /// </summary>
        public enum GridCol
        {
            INPUT = 1,
            PULSE_TIME = 2,
            PULSE_LEVEL = 3,
            TRIGGER = 4,
            CONFIG = 5,
            STATUS = 6
        }

        public override void ReadMacroItems(Buffer b)
        {
            // The read position is saved and restored so a caller walking through descriptors
            // continues where it left off.
            int saveReadPos = b.ReadPos;
            b.ReadPos = (int)MacroPtr;
            MacroItem item;
            int command = 0;
            do
            {
                // Items are read until one carries the End command; that last item is not kept.
                item = new ItemKeyboard();
                item.ReadBuffer(b);
                command = item.Command;
                if (command != (int)Commands.End)
                {
                    MacroItemList.Add(item);
                }
            } while (command != (int)Commands.End);
            Description = "";
            char ch;
            // The description follows the End byte as single-byte characters up to a zero.
            do
            {
                ch = (char)b.ReadUInt8();
                if (ch != 0)
                {
                    Description += ch;
                }
            } while (ch != 0);
            b.ReadPos = saveReadPos;
        }
    }
}
