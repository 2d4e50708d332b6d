/*
 * Drives the on-screen keyboard and gamepad pickers with synthetic left clicks at pixel positions
 * and checks the codes they report. The same clicks are then used inside the counter and gamepad
 * wizards to check the steps, status text and input cell those wizards leave in a grid row. The
 * pickers sit on a bare PictureBox, so no form is shown for them.
 */
using System.Windows.Forms;
using Xunit;

namespace SyviRen.Tests
{
    public class KeyboardTests
    {
        static Keyboard Picker(Keyboard.Types type)
        {
            return new Keyboard(new PictureBox(), type);
        }

        static void Click(Keyboard keyboard, int x, int y)
        {
            // Calls the handler directly with one left click and no wheel movement, as a click on
            // the image would.
            keyboard.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void KeyClicksGiveUsageIdsAndModifierBits()
        {
            Keyboard keyboard = Picker(Keyboard.Types.Keyboard);
            Click(keyboard, 60, 100);
            Assert.Equal(0x04, keyboard.KeyCode.ScanCode);
            // (10,130) is LShift and (430,100) is Enter. A modifier click sets its bit, 0x02, and
            // a key click sets the HID usage, 0x28.
            Click(keyboard, 10, 130);
            Click(keyboard, 430, 100);
            Assert.Equal(0x02, keyboard.KeyCode.Modifier);
            Assert.Equal(0x28, keyboard.KeyCode.ScanCode);
            // (430,160) adds RCtrl; modifier clicks accumulate while the last key stays.
            Click(keyboard, 430, 160);
            Assert.Equal("LShift+RCtrl+Enter", keyboard.KeyCode.ToString());
            // Clicking LShift again clears its bit, leaving RCtrl's 0x10, and (65,10) then
            // replaces Enter with 0x3A.
            Click(keyboard, 10, 130);
            Click(keyboard, 65, 10);
            Assert.Equal(0x10, keyboard.KeyCode.Modifier);
            Assert.Equal(0x3A, keyboard.KeyCode.ScanCode);
            // A point on no key gives scan code 0.
            Click(keyboard, 560, 100);
            Assert.Equal(0, keyboard.KeyCode.ScanCode);
        }

        [Fact]
        public void GamepadClicksGiveAreaCodes()
        {
            Keyboard gamepad = Picker(Keyboard.Types.Gamepad);
            // Each row holds x, y and the code expected there; the last point gives 0.
            int[,] clicks = { { 10, 10, 0x47 }, { 100, 60, 0x40 }, { 160, 100, 0x48 }, { 210, 10, 0x4B }, { 260, 10, 1 }, { 540, 170, 32 }, { 150, 170, 0 } };
            for (int i = 0; i < clicks.GetLength(0); i++)
            {
                Click(gamepad, clicks[i, 0], clicks[i, 1]);
                Assert.Equal(clicks[i, 2], gamepad.KeyCode.ScanCode);
            }
        }

        [Fact]
        public void WizardCounterOkPutsThePickedKeysIntoTheCounterStep()
        {
            MyDataGridView grid = new MyDataGridView();
            MyDataGridViewRow row = grid.AddRow();
            WizardCounter wizard = new WizardCounter(0, row);
            Ui.ClickAt(wizard, "pictureBoxKeyboard", 10, 130);
            // LShift, then A, fill the up key. Entering the down text box sends the next click, B,
            // to the down key.
            Ui.ClickAt(wizard, "pictureBoxKeyboard", 60, 100);
            Ui.Raise(Ui.Get<TextBox>(wizard, "textBoxScanCodeDown"), "OnEnter", System.EventArgs.Empty);
            Ui.ClickAt(wizard, "pictureBoxKeyboard", 200, 130);
            uint config = row.Macro.Config;
            Ui.Get<TextBox>(wizard, "textBoxStepSize").Text = "16";
            // The step size text may only touch bits 20 to 23 of Config, which the mask 0xFF0FFFFF
            // leaves out of the compare.
            Assert.Equal(config & 0xFF0FFFFF, row.Macro.Config & 0xFF0FFFFF);
            Ui.Click(wizard, "buttonOK");

            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            MacroItem step = Assert.Single(row.Macro.MacroItemList);
            Assert.Equal((byte)ItemKeyboard.Commands.QCounter, step.Command);
            // The counter step's data is modifier and scan code for up, then for down: LShift 0x02
            // with A 0x04, then no modifier with B 0x05.
            Assert.Equal(new byte[] { 0x02, 0x04, 0x00, 0x05 }, step.Data);
            Assert.Equal("Counter up LShift+A, down B; ", row.Cells[(int)MacroKeyboard.GridCol.STATUS].Value);
            Assert.Equal("A01/A02", row.Cells[(int)MacroKeyboard.GridCol.INPUT].Value);
            Assert.True(row.Cells[(int)MacroKeyboard.GridCol.TRIGGER].ReadOnly);
        }

        [Fact]
        public void WizardGamepadClicksAddSteps()
        {
            MyDataGridView grid = new MyDataGridView();
            MyDataGridViewRow row = grid.AddRow();
            WizardGamepad wizard = new WizardGamepad(1, row);
            // The form is never shown, so its load handler is raised by hand.
            Ui.Raise(wizard, "OnLoad", System.EventArgs.Empty);
            Ui.ClickAt(wizard, "pictureBoxGamepad", 10, 60);
            Ui.ClickAt(wizard, "pictureBoxGamepad", 420, 10);
            Ui.ClickAt(wizard, "pictureBoxGamepad", 210, 100);
            Ui.ClickAt(wizard, "pictureBoxGamepad", 150, 170);
            // Four clicks give three steps, since (150,170) lies on no area and adds none.
            Assert.Equal(3, Ui.Get<DataGridView>(wizard, "dataGridViewMacroSteps").Rows.Count);
            Ui.Click(wizard, "buttonOK");

            Assert.IsType<MacroGamepad>(row.Macro);
            // The interface number comes from the wizard's first constructor argument.
            Assert.Equal(1u, row.Macro.UsbInterfaceNum);
            Assert.Equal("XY Left/Mid; Button 5; R Down; ", row.Cells[(int)MacroKeyboard.GridCol.STATUS].Value);
        }
    }
}
