using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SyviRen
{
    /// <summary>
    /// A grid row that carries its macro; Macro is null until a wizard or a read fills it.
    /// </summary>
    public class MyDataGridViewRow : DataGridViewRow
    {
        public Macro Macro;
    }

    /// <summary>
    /// The macro grid of one USB interface: its rows are MyDataGridViewRow, its columns icon,
    /// input, pulse time, pulse level, trigger, config and status (MacroKeyboard.GridCol). A cell
    /// the user edits goes back into the row's macro, and the status cell then shows its steps
    /// again.
    /// </summary>
    public class MyDataGridView : DataGridView
    {
        static readonly bool mono = (Type.GetType("Mono.Runtime") != null);
        static readonly Dictionary<Icon, Bitmap> bitmaps = new Dictionary<Icon, Bitmap>();
        static readonly Macro.Triggers[] triggers = { Macro.Triggers.RisingEdge, Macro.Triggers.FallingEdge, Macro.Triggers.Endless, Macro.Triggers.Repeat };

        public MyDataGridView()
        {
            RowTemplate = new MyDataGridViewRow();
            AllowUserToAddRows = false;
            DataGridViewImageColumn icon = new DataGridViewImageColumn();
            icon.DefaultCellStyle.NullValue = null;
            DataGridViewComboBoxColumn pulseLevel = new DataGridViewComboBoxColumn();
            pulseLevel.Items.AddRange("yes", "no");
            DataGridViewComboBoxColumn trigger = new DataGridViewComboBoxColumn();
            foreach (Macro.Triggers t in triggers)
            {
                trigger.Items.Add(TriggerName(t));
            }
            DataGridViewTextBoxColumn status = new DataGridViewTextBoxColumn();
            status.ReadOnly = true;
            status.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Columns.AddRange(icon, new DataGridViewComboBoxColumn(), new DataGridViewTextBoxColumn(), pulseLevel, trigger, new DataGridViewTextBoxColumn(), status);
            string[] headers = { "", "Input", "Pulse Time", "Pulse", "Trigger", "Config", "Status" };
            for (int i = 0; i < headers.Length; i++)
            {
                Columns[i].HeaderText = headers[i];
            }
        }

        static string TriggerName(Macro.Triggers trigger)
        {
            Macro macro = new Macro();
            macro.Trigger = trigger;
            return macro.GetEventString();
        }

        /// <summary>
        /// Adds an empty row, for a wizard or a read to fill.
        /// </summary>
        public MyDataGridViewRow AddRow()
        {
            MyDataGridViewRow row = new MyDataGridViewRow();
            row.CreateCells(this);
            Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Mono's image cell paints images only, so there the row icons are shown as bitmaps, each
        /// made once rather than at every paint.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            Icon icon = e.Value as Icon;
            if (mono && icon != null)
            {
                Bitmap bitmap;
                if (!bitmaps.TryGetValue(icon, out bitmap))
                {
                    bitmap = icon.ToBitmap();
                    bitmaps[icon] = bitmap;
                }
                e.Value = bitmap;
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Values that the macro already holds are left alone, so that the wizards and the read,
        /// which fill the cells from the macro, change nothing in it.
        /// </summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (e.RowIndex < 0 || e.ColumnIndex == (int)MacroKeyboard.GridCol.STATUS)
            {
                return;
            }
            MyDataGridViewRow row = (MyDataGridViewRow)Rows[e.RowIndex];
            Macro macro = row.Macro;
            if (macro == null)
            {
                return;
            }
            string text = Convert.ToString(row.Cells[e.ColumnIndex].Value);
            switch ((MacroKeyboard.GridCol)e.ColumnIndex)
            {
                case MacroKeyboard.GridCol.INPUT:
                    if (text != macro.GetPortString())
                    {
                        macro.SetInput(text);
                    }
                    break;
                case MacroKeyboard.GridCol.PULSE_TIME:
                    uint delay;
                    if (uint.TryParse(text, out delay) && delay != macro.Delay)
                    {
                        macro.Delay = delay;
                    }
                    if (text != macro.Delay.ToString())
                    {
                        row.Cells[e.ColumnIndex].Value = macro.Delay.ToString();
                    }
                    break;
                case MacroKeyboard.GridCol.PULSE_LEVEL:
                    if (text != macro.GetPulseString())
                    {
                        macro.PulseBool = (text == "yes");
                    }
                    break;
                case MacroKeyboard.GridCol.TRIGGER:
                    foreach (Macro.Triggers t in triggers)
                    {
                        if (text == TriggerName(t))
                        {
                            macro.Trigger = t;
                        }
                    }
                    break;
                case MacroKeyboard.GridCol.CONFIG:
                    macro.Description = text;
                    break;
                default:
                    return;
            }
            row.Cells[(int)MacroKeyboard.GridCol.STATUS].Value = macro.ToString(false);
        }
    }
}
