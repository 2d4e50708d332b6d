/*
 * Checks that edits to the cells of one grid row are carried into the macro that row holds, and
 * that a pulse time which is not a number is refused. The constructor builds the row anew for each
 * test, holding a gamepad macro with delay 10, input 1 and one step for button 7.
 */
using Xunit;

namespace SyviRen.Tests
{
    public class GridTests
    {
        MyDataGridViewRow row;

        public GridTests()
        {
            MyDataGridView grid = new MyDataGridView();
            row = grid.AddRow();
            MacroGamepad macro = new MacroGamepad();
            row.Macro = macro;
            // The input cell is a combo box cell whose choices are filled from the macro before
            // any input text is set.
            row.Macro.SetInputsToComboBox((System.Windows.Forms.DataGridViewComboBoxCell)row.Cells[(int)MacroKeyboard.GridCol.INPUT]);
            row.Macro.Delay = 10;
            row.Macro.Input = 1;
            macro.AddStepKey(7);
        }

        void Edit(MacroKeyboard.GridCol col, string text)
        {
            // Setting Value alone, with no editing control, is what the tests rely on to reach the
            // macro.
            row.Cells[(int)col].Value = text;
        }

        [Fact]
        public void EditsReachTheRowsMacro()
        {
            Edit(MacroKeyboard.GridCol.INPUT, "B02");
            Edit(MacroKeyboard.GridCol.PULSE_TIME, "20");
            Edit(MacroKeyboard.GridCol.PULSE_LEVEL, "no");
            Edit(MacroKeyboard.GridCol.TRIGGER, "falling edge");
            Edit(MacroKeyboard.GridCol.CONFIG, "Fire");

            Assert.Equal(22u, row.Macro.Input);
            Assert.Equal(20u, row.Macro.Delay);
            Assert.False(row.Macro.PulseBool);
            Assert.Equal(Macro.Triggers.FallingEdge, row.Macro.Trigger);
            Assert.Equal("Fire", row.Macro.Description);
            // The status column is built from the macro's steps, here the single button step added
            // in the constructor.
            Assert.Equal("Button 7; ", row.Cells[(int)MacroKeyboard.GridCol.STATUS].Value);

            Edit(MacroKeyboard.GridCol.PULSE_LEVEL, "yes");
            Assert.True(row.Macro.PulseBool);
        }

        [Fact]
        public void PulseTimeThatIsNoNumberLeavesDelay()
        {
            Edit(MacroKeyboard.GridCol.PULSE_TIME, "fast");
            Assert.Equal(10u, row.Macro.Delay);
            // The refused text is replaced in the cell by the macro's unchanged delay.
            Assert.Equal("10", row.Cells[(int)MacroKeyboard.GridCol.PULSE_TIME].Value);
        }
    }
}
