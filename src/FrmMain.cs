/*
 * Builds the main window. It publishes itself in the static FrmMy, loads the language lines, then
 * creates the key page and the setup page and embeds them side by side as borderless child forms.
 * The setup page's wheel check box is set from the mode the key page computed while loading its
 * file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using G70.MainChildForms;

namespace G70
{
    /// <summary>
    /// 主窗体：载入语言，显示按键页和设置页
    /// </summary>
    public class FrmMain : Form
    {
        public static FrmMain FrmMy;

        /// <summary>
        /// 当前语言，行号即索引
        /// </summary>
        public List<string> liCurrentLan;
        public string FontName = "宋体";
        public float FontSize = 9F;
        public Image CurCommandEditImg = Properties.Resources.CommandEditForm;

        public CommandForm commandFrm;
        public SetupForm setupFrm;

        public FrmMain()
        {
            // This must come first, because the key page reads FrmMy.liCurrentLan while it is
            // constructed.
            FrmMy = this;
            // Line n of Language.txt becomes index n; a missing file throws here.
            liCurrentLan = new List<string>(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.txt"), Encoding.UTF8));
            Font = new Font(FontName, FontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            Text = "G70";
            ClientSize = new Size(560, 410);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;

            commandFrm = new CommandForm();
            setupFrm = new SetupForm();
            // Must follow the key page's construction, since its LoadFile sets _conKeyVar[17].
            setupFrm.RestoreWheelMode(commandFrm._conKeyVar[17]);
            ShowPage(commandFrm, 0);
            ShowPage(setupFrm, 360);
        }

        private void ShowPage(Form page, int left)
        {
            // A form must stop being top-level before it can be added to another control.
            page.TopLevel = false;
            page.FormBorderStyle = FormBorderStyle.None;
            page.Location = new Point(left, 0);
            Controls.Add(page);
            page.Show();
        }
    }
}
