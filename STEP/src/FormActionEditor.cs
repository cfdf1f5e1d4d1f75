/*
 * Shows a fixed-size dialog whose title and label are the command name, with three numeric fields
 * filled from the given values. Pressing OK raises TransfEvent with the three edited values cast
 * to int, then closes the form. Cancel sets DialogResult.Cancel, which closes the form when it was
 * opened with ShowDialog, and does not raise the event. A caller must subscribe to TransfEvent
 * before OK is pressed to receive the values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace STEP
{
    public delegate void TransfDelegate(int para_1, int para_2, int para_3);

    /// <summary>
    /// 多段指令参数编辑窗口：显示命令名和三个参数，确定后通过TransfEvent传回
    /// </summary>
    public class FormActionEditor : Form
    {
        public event TransfDelegate TransfEvent;
        /// <summary>
        /// Holds the three fields in order; ok_Click reads them back by index 0 to 2, matching
        /// para_1 to para_3 of the delegate.
        /// </summary>
        private NumericUpDown[] paras = new NumericUpDown[3];

        public FormActionEditor(string cmdname, int v1, int v2, int v3)
        {
            Text = cmdname;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(240, 180);
            Controls.Add(new Label { Text = cmdname, Location = new Point(12, 12), AutoSize = true });
            int[] values = { v1, v2, v3 };
            for (int i = 0; i < paras.Length; i++)
            {
                // Minimum and Maximum are set before Value so that an int outside the default 0 to
                // 100 range is accepted rather than throwing ArgumentOutOfRangeException; the same
                // bounds keep the int casts in ok_Click from overflowing.
                paras[i] = new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue, Value = values[i], Location = new Point(12, 40 + i * 30), Width = 216 };
                Controls.Add(paras[i]);
            }
            Button ok = new Button { Text = "OK", Location = new Point(12, 140) };
            ok.Click += new EventHandler(ok_Click);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(153, 140) };
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter then runs ok_Click just as a click on OK does.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // With no subscriber the edited values are dropped and the form just closes.
            if (TransfEvent != null)
            {
                TransfEvent((int)paras[0].Value, (int)paras[1].Value, (int)paras[2].Value);
            }
            Close();
        }
    }
}
