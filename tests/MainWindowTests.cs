/*
 * Runs the main window's menu commands against an HidBoard installed as the plugged board before
 * any window opens, and checks the results list, each interface's grid and the dialogs the
 * commands open. xUnit builds a new instance for each test, so every test gets a fresh board and a
 * main window that has already run Find Board. Dispose closes every open form afterwards. Dialogs
 * are driven through Ui.Dialog, which acts on the modal form from a timer while the menu command
 * that opened it waits.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyviRen.Tests
{
    /// <summary>
    /// The main window's commands, with the stand-in board behind it.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        HidBoard board = new HidBoard();
        FormMain main;

        public MainWindowTests()
        {
            // Set before the window opens, so Find Board in Open talks to this board.
            HidBoard.Plugged = board;
            main = Open();
        }

        public void Dispose()
        {
            Ui.CloseAll();
        }

        static FormMain Open()
        {
            FormMain form = new FormMain();
            form.Show();
            // Every window used here has run Find Board before any other command.
            Ui.Menu(form, "Board", "Find Board");
            return form;
        }

        static string[] Results(FormMain form)
        {
            return Ui.Get<ListBox>(form, "listBoxResults").Items.Cast<string>().ToArray();
        }

        static MyDataGridView Grid(FormMain form, int interfaceNum)
        {
            // The window keeps one grid per interface in its dataGridViews field, indexed by
            // interface number.
            return Ui.Get<MyDataGridView[]>(form, "dataGridViews")[interfaceNum];
        }

        static T Opened<T>() where T : Form
        {
            // Single makes the test fail if the window is missing or open twice.
            return Application.OpenForms.OfType<T>().Single();
        }

        static string Status(MyDataGridView grid, int row)
        {
            return (string)grid.Rows[row].Cells[(int)MacroKeyboard.GridCol.STATUS].Value;
        }

        /// <summary>
        /// Adds a counter through the wizard, with A as the up key and B as the down key, and
        /// closes the wizard with the named button.
        /// </summary>
        void AddCounter(string button)
        {
            Ui.Dialog<WizardCounter>(() => Ui.Menu(main, "Macro", "Add Counter"), wizard =>
            {
                Ui.ClickAt(wizard, "pictureBoxKeyboard", 60, 100);
                Ui.Raise(Ui.Get<TextBox>(wizard, "textBoxScanCodeDown"), "OnEnter", EventArgs.Empty);
                Ui.ClickAt(wizard, "pictureBoxKeyboard", 200, 130);
                Ui.Click(wizard, button);
            });
        }

        /// <summary>
        /// Selects the interface's tab first, because the new gamepad row goes to that page's grid;
        /// then adds two gamepad steps.
        /// </summary>
        void AddGamepad(int page)
        {
            Ui.Get<TabControl>(main, "tabControlInterfaces").SelectedIndex = page;
            Ui.Dialog<WizardGamepad>(() => Ui.Menu(main, "Macro", "Add Gamepad Macro"), wizard =>
            {
                Ui.ClickAt(wizard, "pictureBoxGamepad", 10, 60);
                Ui.ClickAt(wizard, "pictureBoxGamepad", 420, 10);
                Ui.Click(wizard, "buttonOK");
            });
        }

        [Fact]
        public void FindBoardListsFirmwareAndSerialNumbers()
        {
            board.ConfigSerialNumber = "CFG42";
            // Find Board runs again so the changed config serial number is read.
            Ui.Menu(main, "Board", "Find Board");
            string[] results = Results(main);
            Assert.Contains("Find board: Found", results);
            Assert.Contains("Firmware: V1.05", results);
            Assert.Contains("Boot serial number: SR000001", results);
            Assert.Contains("Config serial number: CFG42", results);
        }

        [Fact]
        public void WizardClosedWithoutOkTakesItsRowAway()
        {
            AddCounter("buttonOK");
            // Cancel must take away the row this wizard added, leaving only the first counter.
            AddCounter("buttonCancel");
            Assert.Equal(1, Grid(main, 0).Rows.Count);
            Assert.Equal("Counter up A, down B; ", Status(Grid(main, 0), 0));
        }

        [Fact]
        public void WrittenMacrosReadBackIntoANewWindow()
        {
            AddCounter("buttonOK");
            AddGamepad(1);
            Ui.Menu(main, "Board", "Write Configuration");

            FormMain other = Open();
            Ui.Menu(other, "Board", "Read Configuration");
            // The second window reads back both macros that the first window wrote to the board.
            Assert.Contains("Read configuration: 2 macros", Results(other));
            for (int i = 0; i < 2; i++)
            {
                DataGridViewRow written = Grid(main, i).Rows[0];
                DataGridViewRow read = Assert.Single(Grid(other, i).Rows.Cast<DataGridViewRow>());
                // All columns after the first must match; column 0 is only checked for being set.
                for (int c = 1; c < written.Cells.Count; c++)
                    Assert.Equal(written.Cells[c].Value, read.Cells[c].Value);
                // The counter makes the trigger cell read-only, and that state must survive the
                // round trip too.
                Assert.Equal(written.Cells[(int)MacroKeyboard.GridCol.TRIGGER].ReadOnly, read.Cells[(int)MacroKeyboard.GridCol.TRIGGER].ReadOnly);
                Assert.NotNull(read.Cells[0].Value);
            }
            Assert.IsType<MacroGamepad>(((MyDataGridViewRow)Grid(other, 1).Rows[0]).Macro);
        }

        [Fact]
        public void ErasedFlashReadsAsNoMacros()
        {
            AddCounter("buttonOK");
            // Nothing was written to this fresh board, so reading finds no macros and empties the
            // grid that held the counter.
            Ui.Menu(main, "Board", "Read Configuration");
            Assert.Contains("Read configuration: 0 macros", Results(main));
            Assert.Equal(0, Grid(main, 0).Rows.Count);
        }

        [Fact]
        public void DoubleClickOpensTheWizardThatFitsTheRow()
        {
            AddCounter("buttonOK");
            AddGamepad(0);
            MyDataGridView grid = Grid(main, 0);
            // Values are copied out inside the dialog callback and checked after the dialog
            // closes.
            string up = null;
            // Column 1 of row 0, the counter row, opens the counter wizard filled with its up key.
            Ui.Dialog<WizardCounter>(() => Ui.Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0)), wizard =>
            {
                up = Ui.Get<TextBox>(wizard, "textBoxScanCodeUp").Text;
                wizard.Close();
            });
            Assert.Equal("A", up);
            int steps = 0;
            // Row 1 holds the gamepad macro added on page 0, and its wizard opens with both steps.
            Ui.Dialog<WizardGamepad>(() => Ui.Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 1)), wizard =>
            {
                steps = Ui.Get<DataGridView>(wizard, "dataGridViewMacroSteps").Rows.Count;
                wizard.Close();
            });
            Assert.Equal(2, steps);
        }

        [Fact]
        public void FeatureReportsSetsThePadmode()
        {
            Ui.Menu(main, "Debug", "Feature Reports");
            FormFeatureReports reports = Opened<FormFeatureReports>();
            // Each mode button adds a Padmode line to the window's debug list.
            Ui.Click(reports, "buttonModeConfig");
            Assert.Contains("Padmode: Config", Ui.Get<ListBox>(reports, "listBoxDebug").Items.Cast<string>());
            Ui.Click(reports, "buttonModeNormal");
            Assert.Contains("Padmode: Normal", Ui.Get<ListBox>(reports, "listBoxDebug").Items.Cast<string>());
        }

        [Fact]
        public void ConfigSectorShowsTheMacroList()
        {
            AddCounter("buttonOK");
            Ui.Menu(main, "Debug", "Config Sector");
            ConfigSector configSector = Opened<ConfigSector>();
            // The config sector window starts with two active interfaces and the product name
            // Input Board.
            Assert.Equal(2, configSector.ActiveInterfaces);
            Assert.Equal("Input Board", configSector.m_Product);
            Ui.Menu(configSector, "Edit", "Show Macro List");
            Macro macro = ((MyDataGridViewRow)Grid(main, 0).Rows[0]).Macro;
            // The listing holds the macro's ToString(true) text.
            Assert.Contains(macro.ToString(true), Ui.Get<ListBox>(configSector, "listBoxDebug").Items.Cast<string>());
        }

        [Fact]
        public void KeyboardMacroAndTestWindowOpen()
        {
            Ui.Menu(main, "Macro", "Keyboard Macro");
            Ui.Menu(main, "Debug", "Test Window");
            // Both menu commands leave their window open and visible.
            Assert.True(Opened<FenteVo.AddMacroKB>().Visible);
            Assert.True(Opened<TestWindow>().Visible);
        }
    }
}
