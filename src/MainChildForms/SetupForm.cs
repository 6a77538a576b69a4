/*
 * Setup page that shows the wheel mode as a check box the user cannot toggle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace G70.MainChildForms
{
    /// <summary>
    /// 设置页：显示滚轮模式
    /// </summary>
    public class SetupForm : Form
    {
        private CheckBox chkPointNormal;

        public SetupForm()
        {
            chkPointNormal = new CheckBox();
            // Clicks cannot change the box; only RestoreWheelMode sets its state.
            chkPointNormal.AutoCheck = false;
            chkPointNormal.Checked = true;
            chkPointNormal.Location = new Point(10, 15);
            chkPointNormal.Size = new Size(180, 24);
            chkPointNormal.Text = "指针正常模式";
            Size = new Size(200, 410);
            Controls.Add(chkPointNormal);
        }

        /// <summary>
        /// 显示滚轮模式：0指针正常，2已更改
        /// </summary>
        public void RestoreWheelMode(int mode)
        {
            // Any mode other than 0 clears the box.
            chkPointNormal.Checked = mode == 0;
        }
    }
}
