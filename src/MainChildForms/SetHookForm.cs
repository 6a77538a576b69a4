/*
 * Records key presses into a shared list and stores them as named macros in Hooks.xml through
 * XmlRW. The list is the ArrayList passed to the constructor, so recorded keys land in the
 * caller's list. The caller must set _mycommandFrm before the form loads, since loading reads its
 * config folder. It must also set _mycommandeditFrm before any add or delete, because both report
 * the index to select through ReceveExData. After each add or delete, the names are reread from
 * the file and the list box is rebuilt.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace G70.MainChildForms
{
    /// <summary>
    /// 编辑宏：录制按键，添加或删除配置目录中的宏
    /// </summary>
    public class SetHookForm : Form
    {
        public CommandEditForm _mycommandeditFrm;
        public CommandForm _mycommandFrm;

        /// <summary>
        /// Same list object as the caller's. It is cleared only after a successful add, so keys
        /// from a refused add stay recorded.
        /// </summary>
        private ArrayList keyRecord;//录制的按键
        private XmlRW _myXml = new XmlRW();
        private ListBox lstHook;
        private TextBox txtName;
        private TextBox txtKeys;
        private Button btnAdd;
        private Button btnDelete;

        public SetHookForm(ArrayList keyRecord)
        {
            this.keyRecord = keyRecord;
            lstHook = new ListBox();
            lstHook.Location = new Point(10, 10);
            lstHook.Size = new Size(240, 110);
            txtName = new TextBox();
            txtName.Location = new Point(80, 130);
            txtName.Size = new Size(170, 22);
            txtKeys = new TextBox();
            txtKeys.Location = new Point(80, 160);
            txtKeys.Size = new Size(170, 22);
            txtKeys.ReadOnly = true;
            txtKeys.KeyDown += new KeyEventHandler(txtKeys_KeyDown);
            btnAdd = new Button();
            btnAdd.Location = new Point(80, 195);
            btnAdd.Size = new Size(80, 28);
            btnAdd.Text = "添加";
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnDelete = new Button();
            btnDelete.Location = new Point(170, 195);
            btnDelete.Size = new Size(80, 28);
            btnDelete.Text = "删除";
            btnDelete.Click += new EventHandler(btnDelete_Click);
            Controls.AddRange(new Control[] { lstHook, NewLabel("宏名称", 130), txtName, NewLabel("录制按键", 160), txtKeys, btnAdd, btnDelete });
            ClientSize = new Size(260, 235);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = FrmMain.FrmMy.liCurrentLan[43];
            // The list is filled on Load rather than here, because the owner fields are only set
            // after construction.
            Load += new EventHandler(SetHookForm_Load);
        }

        private static Label NewLabel(string text, int top)
        {
            Label lab = new Label();
            lab.Location = new Point(10, top + 3);
            lab.Size = new Size(70, 20);
            lab.Text = text;
            return lab;
        }

        private void SetHookForm_Load(object sender, EventArgs e)
        {
            ShowHooks();
        }

        /// <summary>
        /// 重新读取宏列表
        /// </summary>
        private void ShowHooks()
        {
            _myXml.ReadHooks(_mycommandFrm.m_sSeltCogDir);
            lstHook.Items.Clear();
            lstHook.Items.AddRange(_myXml.liHookName.ToArray());
        }

        /// <summary>
        /// 选中index并传回编辑窗体
        /// </summary>
        private void ReportHook(int index)
        {
            lstHook.SelectedIndex = index;
            // Index -1 clears the selection when no macro is left.
            _mycommandeditFrm.ReceveExData(0, index);
        }

        private void txtKeys_KeyDown(object sender, KeyEventArgs e)
        {
            // Each key press appends one key, so Ctrl then C shows as ControlKey + C.
            keyRecord.Add(e.KeyCode);
            txtKeys.Text = string.Join(" + ", keyRecord.ToArray());
            e.SuppressKeyPress = true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            // A name of only spaces trims to empty and is refused.
            if (name.Length == 0 || keyRecord.Count == 0)
            {
                return;
            }
            _myXml.AddHook(_mycommandFrm.m_sSeltCogDir, name, keyRecord);
            keyRecord.Clear();
            txtKeys.Text = string.Empty;
            txtName.Text = string.Empty;
            ShowHooks();
            // The new macro is last in the file, so HooksNum - 1 selects it.
            ReportHook(_myXml.HooksNum - 1);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int sel = lstHook.SelectedIndex;
            if (sel == -1)
            {
                return;
            }
            _myXml.DeleteHook(_mycommandFrm.m_sSeltCogDir, sel);
            ShowHooks();
            // Selects the macro that moved into the deleted slot, or the new last one. Deleting
            // index 1 of two gives min(1, 0) = 0; deleting the only one gives -1.
            ReportHook(Math.Min(sel, _myXml.HooksNum - 1));
        }
    }
}
