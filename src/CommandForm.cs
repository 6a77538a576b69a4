/*
 * Shows seven buttons, one per mouse key, each labelled with its key name and current function,
 * plus a list of shortcut commands with add and edit buttons. Each button opens the function
 * dialog modally with a key tag and a mode from Common.addcommandmode: tag 0–6 for a key, or -1
 * for adding or editing a command. ReveData, addCommand and editCommand change the arrays and
 * write KeyConfig.xml at once through SaveFile, while RestoreSelectedKey changes only memory and
 * buttons. LoadFile reads the file once, in the constructor. FrmMain.FrmMy must already hold the
 * language lines, because default names are read from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace G70
{
    /// <summary>
    /// 按键页：七个鼠标按键的功能和快捷命令列表
    /// </summary>
    public class CommandForm : Form
    {
        public const string ConfigFile = "KeyConfig.xml";
        /// <summary>
        /// Indexed by key tag; tags 5 and 6 are the wheel-up and wheel-down entries that the
        /// wheel-mode checks test.
        /// </summary>
        private static readonly string[] keyNames = { "左键", "右键", "中键", "前进键", "后退键", "滚轮上", "滚轮下" };
        /// <summary>
        /// Default function value per key tag. The wheel keys default to 9 and 10, and LoadFile
        /// treats any other value there as a changed wheel mode.
        /// </summary>
        private static readonly int[] defaultData = { 0, 1, 2, 3, 4, 9, 10 };

        /// <summary>
        /// 各按键的功能值和名称
        /// </summary>
        public int[] commandData = (int[])defaultData.Clone();
        /// <summary>
        /// Display name per key tag, kept parallel to commandData; ShowKey and SaveFile read both
        /// at the same index.
        /// </summary>
        public string[] commandName = new string[7];
        /// <summary>
        /// 设置值，[17]为滚轮模式：0指针正常，2已更改
        /// </summary>
        public int[] _conKeyVar = new int[18];
        /// <summary>
        /// True when a wheel key holds a function other than its default. ReveData only ever sets
        /// these to true, while LoadFile computes both from commandData.
        /// </summary>
        public bool isUpPointNormal = false;
        public bool isDownPointNormal = false;
        /// <summary>
        /// 选中的配置目录
        /// </summary>
        public string m_sSeltCogDir;
        /// <summary>
        /// Recorded key list handed to every function dialog; ReveData replaces the reference with
        /// the list it receives.
        /// </summary>
        public ArrayList krAll = new ArrayList();

        /// <summary>
        /// Function values of the shortcut commands, parallel by index to lstCommand.Items.
        /// addCommand and editCommand change both together, and SaveFile pairs them by index.
        /// </summary>
        private List<int> cmdData = new List<int>();
        private Button[] btnKeys = new Button[7];
        private ListBox lstCommand;
        private Button btnAdd;
        private Button btnEdit;

        public CommandForm()
        {
            m_sSeltCogDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
            // Creates the Config folder under the program folder if it is absent, so SaveFile can
            // write there.
            Directory.CreateDirectory(m_sSeltCogDir);
            Size = new Size(360, 410);
            for (int i = 0; i < btnKeys.Length; i++)
            {
                // Reads FrmMain.FrmMy, so this form can only be built after the main window has
                // set it and loaded its language.
                commandName[i] = DefaultName(i);
                btnKeys[i] = new Button();
                btnKeys[i].Location = new Point(20, 15 + i * 34);
                btnKeys[i].Size = new Size(320, 30);
                // The tag carries the key index back to btnKey_Click.
                btnKeys[i].Tag = i;
                btnKeys[i].TextAlign = ContentAlignment.MiddleLeft;
                btnKeys[i].Click += new EventHandler(btnKey_Click);
                Controls.Add(btnKeys[i]);
            }
            Label labCommand = new Label();
            labCommand.Location = new Point(20, 255);
            labCommand.Size = new Size(230, 20);
            labCommand.Text = "快捷命令";
            lstCommand = new ListBox();
            lstCommand.Location = new Point(20, 275);
            lstCommand.Size = new Size(230, 120);
            btnAdd = new Button();
            btnAdd.Location = new Point(260, 275);
            btnAdd.Size = new Size(80, 28);
            btnAdd.Text = "添加";
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnEdit = new Button();
            btnEdit.Location = new Point(260, 310);
            btnEdit.Size = new Size(80, 28);
            btnEdit.Text = "编辑";
            btnEdit.Click += new EventHandler(btnEdit_Click);
            Controls.AddRange(new Control[] { labCommand, lstCommand, btnAdd, btnEdit });
            // Runs after all controls exist, because it fills lstCommand and sets every button's
            // text.
            LoadFile();
        }

        private string DefaultName(int keyTag)
        {
            return FrmMain.FrmMy.liCurrentLan[47 + defaultData[keyTag]];
        }

        private void ShowKey(int keyTag)
        {
            btnKeys[keyTag].Text = keyNames[keyTag] + "：" + commandName[keyTag];
        }

        private void OpenEditForm(int keyTag, int data, int mode)
        {
            // ShowDialog blocks until the dialog closes, and the using block disposes it
            // afterwards.
            using (CommandEditForm frm = new CommandEditForm(keyTag, data, krAll, mode))
            {
                frm._mycommandFrm = this;
                frm.ShowDialog();
            }
        }

        private void btnKey_Click(object sender, EventArgs e)
        {
            int keyTag = (int)((Button)sender).Tag;
            OpenEditForm(keyTag, commandData[keyTag], Common.addcommandmode[0]);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            OpenEditForm(-1, -1, Common.addcommandmode[1]);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lstCommand.SelectedIndex != -1)
            {
                // With no command selected, the edit button does nothing.
                OpenEditForm(-1, cmdData[lstCommand.SelectedIndex], Common.addcommandmode[2]);
            }
        }

        /// <summary>
        /// 接收按键的新功能
        /// </summary>
        public void ReveData(int keyTag, int data, string name, ArrayList keyRecord)
        {
            commandData[keyTag] = data;
            commandName[keyTag] = name;
            // Wheel up (tag 5) leaving its default 9 marks the pointer mode as changed; tag 6 and
            // its default 10 are checked the same way below.
            if (keyTag == 5 && data != 9)
            {
                isUpPointNormal = true;
            }
            if (keyTag == 6 && data != 10)
            {
                isDownPointNormal = true;
            }
            krAll = keyRecord;
            ShowKey(keyTag);
            SaveFile();
        }

        /// <summary>
        /// 添加快捷命令，未选功能或已有该功能时返回false
        /// </summary>
        public bool addCommand(int data, string name)
        {
            if (string.IsNullOrEmpty(name) || cmdData.Contains(data))
            {
                return false;
            }
            cmdData.Add(data);
            lstCommand.Items.Add(name);
            SaveFile();
            return true;
        }

        /// <summary>
        /// 编辑选中的快捷命令，未选功能或该功能在其他项中时返回false
        /// </summary>
        public bool editCommand(int data, string name)
        {
            int sel = lstCommand.SelectedIndex;
            int at = cmdData.IndexOf(data);
            // The function may stay on the selected item itself. With cmdData {60, 61} and item 0
            // selected, data 60 gives at = 0 and passes, while data 61 gives at = 1 and is
            // refused.
            if (sel == -1 || string.IsNullOrEmpty(name) || (at != -1 && at != sel))
            {
                return false;
            }
            cmdData[sel] = data;
            lstCommand.Items[sel] = name;
            SaveFile();
            return true;
        }

        /// <summary>
        /// 使用宏的按键恢复默认功能，返回keyTag的功能值
        /// </summary>
        public int RestoreSelectedKey(int keyTag)
        {
            for (int i = 0; i < commandData.Length; i++)
            {
                // Common.limit[5] is 100, the start of the macro range. Every key at 100 or above
                // is reset, not only keyTag, and nothing is saved here.
                if (commandData[i] >= Common.limit[5])
                {
                    commandData[i] = defaultData[i];
                    commandName[i] = DefaultName(i);
                    ShowKey(i);
                }
            }
            // Returns keyTag's value after the reset, for example 0 for a left key that held macro
            // 101.
            return commandData[keyTag];
        }

        /// <summary>
        /// 保存按键和快捷命令到配置目录
        /// </summary>
        public void SaveFile()
        {
            XElement root = new XElement("Config");
            for (int i = 0; i < commandData.Length; i++)
            {
                root.Add(new XElement("Key", new XAttribute("Data", commandData[i]), new XAttribute("Name", commandName[i])));
            }
            for (int i = 0; i < cmdData.Count; i++)
            {
                // Command names come from the list items, so the list must hold as many items as
                // cmdData.
                root.Add(new XElement("Command", new XAttribute("Data", cmdData[i]), new XAttribute("Name", lstCommand.Items[i])));
            }
            // Overwrites the whole file each time.
            root.Save(Path.Combine(m_sSeltCogDir, ConfigFile));
        }

        private void LoadFile()
        {
            string path = Path.Combine(m_sSeltCogDir, ConfigFile);
            if (File.Exists(path))
            {
                XElement root = XElement.Load(path);
                int i = 0;
                // Key elements fill slots in file order. More than seven would overrun the arrays,
                // and a missing Data attribute makes the int conversion throw.
                foreach (XElement key in root.Elements("Key"))
                {
                    commandData[i] = (int)key.Attribute("Data");
                    commandName[i++] = (string)key.Attribute("Name");
                }
                foreach (XElement cmd in root.Elements("Command"))
                {
                    cmdData.Add((int)cmd.Attribute("Data"));
                    lstCommand.Items.Add((string)cmd.Attribute("Name"));
                }
            }
            // Without a file, the defaults 9 and 10 leave both flags false and the mode 0; a
            // stored 0 on tag 5 gives mode 2.
            isUpPointNormal = commandData[5] != 9;
            isDownPointNormal = commandData[6] != 10;
            _conKeyVar[17] = (isUpPointNormal || isDownPointNormal) ? 2 : 0;
            for (int i = 0; i < btnKeys.Length; i++)
            {
                ShowKey(i);
            }
        }
    }
}
