/*
 * A window whose only action clears its text box.
 */
using System;
using System.Windows.Forms;

namespace SyviRen
{
    public partial class TestWindow : Form
    {
        public TestWindow()
        {
            InitializeComponent();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            textBoxTest.Clear();
        }

      
      



    }
}
