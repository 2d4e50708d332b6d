/*
 * Writes a keyboard counter macro and a gamepad macro into one buffer and reads both back,
 * checking that their settings, steps and step bytes survive the round trip. Step lists are
 * written first from 0x500, the descriptors after them, and reading starts at the descriptors.
 */
using Xunit;

namespace SyviRen.Tests
{
    public class MacroTests
    {
        /// <summary>
        /// Builds a key from a modifier bit mask and a HID usage ID.
        /// </summary>
        static KeyCode Key(int modifier, int scanCode)
        {
            KeyCode key = new KeyCode();
            key.Modifier = modifier;
            key.ScanCode = scanCode;
            return key;
        }

        [Fact]
        public void KeyboardAndGamepadMacrosReadBackFromTheBuffer()
        {
            MacroKeyboard keyboard = new MacroKeyboard(MacroKeyboard.Types.Counter);
            keyboard.HidType = Macro.HIDTypes.Keyboard;
            keyboard.Trigger = Macro.Triggers.Endless;
            keyboard.UsbInterfaceNum = 0;
            keyboard.Delay = 10;
            keyboard.Input = 3;
            keyboard.Description = "Volume";
            keyboard.AddKeyPressed(Key(0x02, 0x04));
            keyboard.AddNoKey();
            // The counter's up key is Up arrow, 0x52; the down key is LCtrl 0x01 with Down arrow
            // 0x51.
            keyboard.AddCounter(Key(0, 0x52), Key(0x01, 0x51));

            MacroGamepad gamepad = new MacroGamepad();
            gamepad.HidType = Macro.HIDTypes.Gamepad;
            gamepad.Trigger = Macro.Triggers.RisingEdge;
            gamepad.UsbInterfaceNum = 1;
            gamepad.Delay = 20;
            gamepad.PulseBool = false;
            gamepad.Input = 25;
            gamepad.Description = "Pad";
            gamepad.AddStepX(ItemGamepad.PositionX.Left);
            gamepad.AddStepY(ItemGamepad.PositionY.Down);
            gamepad.AddStepXY(ItemGamepad.PositionX.Right, ItemGamepad.PositionY.Up);
            gamepad.AddZ(ItemGamepad.PositionZ.Up);
            gamepad.AddR(ItemGamepad.PositionR.Down);
            gamepad.AddStepKey(3);

            Buffer buffer = new Buffer(0x1000);
            buffer.WritePos = 0x500;
            keyboard.WriteBuffer(buffer);
            gamepad.WriteBuffer(buffer);
            // The write position after both step lists is where the descriptors begin, and reading
            // is started there.
            int descriptors = buffer.WritePos;
            // The flag passed here is what ReadDescriptor returns below: false for the keyboard
            // and true for the gamepad, the last one written.
            keyboard.WriteDescriptor(buffer, false);
            gamepad.WriteDescriptor(buffer, true);

            buffer.ReadPos = descriptors;
            Macro read = new Macro();
            // Each ReadDescriptor call reads the next descriptor in order into a plain Macro. That
            // Macro is then handed to the typed macro, which reads its steps from the buffer.
            Assert.False(read.ReadDescriptor(buffer));
            MacroKeyboard keyboardRead = new MacroKeyboard(read);
            keyboardRead.ReadMacroItems(buffer);
            read = new Macro();
            Assert.True(read.ReadDescriptor(buffer));
            MacroGamepad gamepadRead = new MacroGamepad(read);
            gamepadRead.ReadMacroItems(buffer);

            Assert.Equal("Key LShift+A; No key; Counter up Up, down LCtrl+Down; ", keyboardRead.ToString(false));
            // ToString(false) lists the steps in order, each ended by a semicolon and a space.
            Assert.Equal("X Left; Y Down; XY Right/Up; Z Up; R Down; Button 3; ", gamepadRead.ToString(false));
            Macro[] written = { keyboard, gamepad };
            Macro[] readBack = { keyboardRead, gamepadRead };
            for (int m = 0; m < written.Length; m++)
            {
                // Every field set above must come back equal, followed by each step's command,
                // length and data bytes.
                Assert.Equal(written[m].Description, readBack[m].Description);
                Assert.Equal(written[m].Delay, readBack[m].Delay);
                Assert.Equal(written[m].Pulse, readBack[m].Pulse);
                Assert.Equal(written[m].Input, readBack[m].Input);
                Assert.Equal(written[m].Trigger, readBack[m].Trigger);
                Assert.Equal(written[m].HidType, readBack[m].HidType);
                Assert.Equal(written[m].UsbInterfaceNum, readBack[m].UsbInterfaceNum);
                Assert.Equal(written[m].MacroItemList.Count, readBack[m].MacroItemList.Count);
                for (int i = 0; i < written[m].MacroItemList.Count; i++)
                {
                    MacroItem step = written[m].MacroItemList[i];
                    Assert.Equal(step.Command, readBack[m].MacroItemList[i].Command);
                    Assert.Equal(step.Length, readBack[m].MacroItemList[i].Length);
                    for (int d = 0; d < step.Length; d++)
                        Assert.Equal(step.Data[d], readBack[m].MacroItemList[i].Data[d]);
                }
            }
            // The keyboard's type is checked separately, as it is not among the fields compared in
            // the loop.
            Assert.Equal(MacroKeyboard.Types.Counter, keyboardRead.Type);
        }
    }
}
