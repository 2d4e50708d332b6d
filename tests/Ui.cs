using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyviRen.Tests
{
    /// <summary>
    /// Reaches the forms' controls and raises their events as a user's click would.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object owner, string field)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Any);
                if (info != null)
                    return (T)info.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        public static void Raise(object target, string method, EventArgs e)
        {
            target.GetType().GetMethod(method, Any, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
        }

        public static void Click(object owner, string field)
        {
            Raise(Get<object>(owner, field), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Clicks the item of the form's menu bar as a user finds it, by the menu's and its text.
        /// </summary>
        public static void Menu(Form form, string menu, string item)
        {
            ToolStripMenuItem top = (ToolStripMenuItem)form.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == menu);
            Raise(top.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item), "OnClick", EventArgs.Empty);
        }

        public static void ClickAt(object owner, string pictureBox, int x, int y)
        {
            Raise(Get<PictureBox>(owner, pictureBox), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>
        /// Runs open, which shows a dialog of type T, and drives that dialog from inside its modal
        /// loop; what drive throws is thrown here, once the dialog is closed.
        /// </summary>
        public static void Dialog<T>(Action open, Action<T> drive) where T : Form
        {
            Exception failure = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                try
                {
                    drive(form);
                }
                catch (Exception e)
                {
                    failure = e;
                    form.Close();
                }
            };
            timer.Start();
            open();
            timer.Dispose();
            if (failure != null)
                throw new Exception("The dialog failed", failure);
        }

        public static void CloseAll()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Close();
        }
    }
}
