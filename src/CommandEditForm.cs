/*
 * Implements a borderless dialog where the user picks one command for a key from five drop-down
 * groups: mouse, hotkey, extra command, media and keyboard macro. The chosen command is handed
 * back to an owning CommandForm. On load the form applies the current language, fills the lists
 * from the language table and from the macro names in the owner's configuration directory, and
 * then selects the entry encoded in data. The selection handlers keep at most one list selected at
 * a time. SaveData turns that selection back into a single number: the group's bound from
 * Common.limit plus the item's position. The confirm button passes the number and display name to
 * the owner in one of three ways, chosen by m_naddcommandmode.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using KangCtrl;
using ControlExs;
using G70.MainChildForms;

namespace G70
{
	/// <summary>
	/// The window shape is cut from an image when the form loads. Pressing on the form or on any
	/// group label starts a drag, because the form has no border.
	/// </summary>
	public class CommandEditForm : System.Windows.Forms.Form
	{
		private ControlExs.ImageButton btnClose;
		private ControlExs.ImageButton btnCancel;
		private ControlExs.ImageButton btnSure;
		private System.Windows.Forms.Label labMouse;
		private System.Windows.Forms.Label labHotkey;
		private System.Windows.Forms.Label labMedia;
		private System.Windows.Forms.Label labExOrder;
		private KangCtrl.MyComboBox comboMouse;
		private KangCtrl.MyComboBox comboHotkey;
		private KangCtrl.MyComboBox comboExOrder;
		private KangCtrl.MyComboBox comboMedia;
        private System.Windows.Forms.Label labHook;
		private KangCtrl.MyComboBox comboHook;
        private ControlExs.ImageButton HookBtn;
        

		#region Built-in code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Holds the macro names after ReadHooks runs. Both InitCombo and ReceveExData refill
        /// comboHook from it, so its list and HooksNum must be read again before they are used.
        /// </summary>
        private XmlRW _myXml=new XmlRW();
		private Common _myCommon=new Common();

        /// <summary>
        /// Works as both input and output. The caller passes the current command, InitSelectIndex
        /// decodes it into a list selection, and SaveData or ReceveExData overwrite it before the
        /// owner receives it.
        /// </summary>
        public int data = 0;//SystemKey或hook的索引值
        /// <summary>
        /// Chooses how many mouse entries are offered and which wheel handling isPointerNormal
        /// applies. Tags 5 and 6 are the only ones treated specially.
        /// </summary>
        public int keyTag = 0;//按键类型，对数据进行正确的归位
        public ArrayList krAll = new ArrayList();//临时记录Key类型的列表

        /// <summary>
        /// Copied from the owner in the Load handler. It must be set before InitCombo runs, because
        /// ReadHooks loads macros from this directory.
        /// </summary>
        private string ExConfigXMLDir = string.Empty;//特有的文件目录

        /// <summary>
        /// Created anew for each press of the macro button and disposed once its modal dialog
        /// closes, so it holds no usable window between presses.
        /// </summary>
        public MainChildForms.SetHookForm sethookFrm;//添加宏

        /// <summary>
        /// 宏的数量
        /// </summary>
        private int hooksnum = 0;
        /// <summary>
        /// 自动输入文本的数量
        /// </summary>
        private int textsnum = 0;
        /// <summary>
        /// 运行应用程序的数量
        /// </summary>
        private int opensnum = 0;

        /// <summary>
        /// Stays null until SaveData finds a selected entry. If nothing is selected at confirm
        /// time, the owner receives null together with the unchanged data value.
        /// </summary>
        public string _seleName;//选中的功能名称
        /// <summary>
        /// Compared with entries of Common.addcommandmode in the constructor and with the literals
        /// 0, 1 and 2 in btnSure_Click. With the default of -1, the confirm button closes nothing.
        /// </summary>
        public int m_naddcommandmode = -1;//命令添加方式，只有三种 0、1、2
        /// <summary>
        /// The same list object the caller passed in, not a copy. It is forwarded unchanged to the
        /// owner's ReveData and to the macro editor.
        /// </summary>
        public ArrayList m_sKeyRecord;
        public CommandEditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Must follow InitializeComponent, so the paint styles apply to the form after its
            // controls exist.
            SetFrmStyle();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandEditForm));
			this.labMouse = new System.Windows.Forms.Label();
			this.labHotkey = new System.Windows.Forms.Label();
			this.labMedia = new System.Windows.Forms.Label();
			this.labExOrder = new System.Windows.Forms.Label();
			this.btnClose = new ControlExs.ImageButton();
			this.btnCancel = new ControlExs.ImageButton();
			this.btnSure = new ControlExs.ImageButton();
			this.labHook = new System.Windows.Forms.Label();
			this.comboHook = new KangCtrl.MyComboBox();
			this.comboMedia = new KangCtrl.MyComboBox();
			this.comboExOrder = new KangCtrl.MyComboBox();
			this.comboHotkey = new KangCtrl.MyComboBox();
			this.comboMouse = new KangCtrl.MyComboBox();
			this.HookBtn = new ControlExs.ImageButton();
			((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSure)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HookBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// labMouse
			// 
			this.labMouse.BackColor = System.Drawing.Color.Transparent;
			this.labMouse.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labMouse.ForeColor = System.Drawing.Color.FromArgb(0, 157, 209);
			this.labMouse.Location = new System.Drawing.Point(30, 40);
			this.labMouse.Name = "labMouse";
			this.labMouse.Size = new System.Drawing.Size(202, 20);
			this.labMouse.TabIndex = 86;
			this.labMouse.Text = "鼠标功能";
			this.labMouse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labMouse.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
			// 
			// labHotkey
			// 
			this.labHotkey.BackColor = System.Drawing.Color.Transparent;
			this.labHotkey.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labHotkey.ForeColor = System.Drawing.Color.FromArgb(0, 157, 209);
			this.labHotkey.Location = new System.Drawing.Point(30, 97);
			this.labHotkey.Name = "labHotkey";
			this.labHotkey.Size = new System.Drawing.Size(202, 20);
			this.labHotkey.TabIndex = 83;
			this.labHotkey.Text = "热键命令";
			this.labHotkey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labHotkey.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
			// 
			// labMedia
			// 
			this.labMedia.BackColor = System.Drawing.Color.Transparent;
			this.labMedia.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labMedia.ForeColor = System.Drawing.Color.FromArgb(0, 157, 209);
			this.labMedia.Location = new System.Drawing.Point(30, 211);
			this.labMedia.Name = "labMedia";
			this.labMedia.Size = new System.Drawing.Size(202, 20);
			this.labMedia.TabIndex = 85;
			this.labMedia.Text = "媒体命令";
			this.labMedia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labMedia.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
			// 
			// labExOrder
			// 
			this.labExOrder.BackColor = System.Drawing.Color.Transparent;
			this.labExOrder.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labExOrder.ForeColor = System.Drawing.Color.FromArgb(0, 157, 209);
			this.labExOrder.Location = new System.Drawing.Point(30, 154);
			this.labExOrder.Name = "labExOrder";
			this.labExOrder.Size = new System.Drawing.Size(202, 20);
			this.labExOrder.TabIndex = 84;
			this.labExOrder.Text = "附加命令";
			this.labExOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labExOrder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.Color.Transparent;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnClose.DownImage = global::G70.Properties.Resources.ConfigFormClosed;
			this.btnClose.HoverImage = global::G70.Properties.Resources.ConfigFormClosing;
			this.btnClose.IsSmall = false;
			this.btnClose.Location = new System.Drawing.Point(234, 17);
			this.btnClose.Name = "btnClose";
			this.btnClose.NormalImage = global::G70.Properties.Resources.ConfigFormClose;
			this.btnClose.Size = new System.Drawing.Size(11, 12);
			this.btnClose.TabIndex = 78;
			this.btnClose.TabStop = false;
			this.btnClose.ToolTipText = null;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnCancel.DownImage = global::G70.Properties.Resources.ConfigFormBtned1;
			this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnCancel.HoverImage = global::G70.Properties.Resources.ConfigFormBtning1;
			this.btnCancel.IsSmall = false;
			this.btnCancel.Location = new System.Drawing.Point(141, 364);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.NormalImage = global::G70.Properties.Resources.ConfigFormBtn1;
			this.btnCancel.Size = new System.Drawing.Size(101, 24);
			this.btnCancel.TabIndex = 77;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "取消";
			this.btnCancel.ToolTipText = null;
			this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnSure
			// 
			this.btnSure.BackColor = System.Drawing.Color.Transparent;
			this.btnSure.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSure.DownImage = global::G70.Properties.Resources.ConfigFormBtned1;
			this.btnSure.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnSure.HoverImage = global::G70.Properties.Resources.ConfigFormBtning1;
			this.btnSure.IsSmall = false;
			this.btnSure.Location = new System.Drawing.Point(51, 364);
			this.btnSure.Name = "btnSure";
			this.btnSure.NormalImage = global::G70.Properties.Resources.ConfigFormBtn1;
			this.btnSure.Size = new System.Drawing.Size(101, 24);
			this.btnSure.TabIndex = 76;
			this.btnSure.TabStop = false;
			this.btnSure.Text = "确认";
			this.btnSure.ToolTipText = null;
			this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
			// 
			// labHook
			// 
			this.labHook.BackColor = System.Drawing.Color.Transparent;
			this.labHook.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labHook.ForeColor = System.Drawing.Color.FromArgb(0, 157, 209);
			this.labHook.Location = new System.Drawing.Point(30, 268);
			this.labHook.Name = "labHook";
			this.labHook.Size = new System.Drawing.Size(202, 20);
			this.labHook.TabIndex = 87;
			this.labHook.Text = "键盘宏";
			this.labHook.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labHook.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
			// 
			// comboHook
			// 
			this.comboHook.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
			this.comboHook.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboHook.DropDownHeight = 180;
			this.comboHook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboHook.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboHook.ForeColor = System.Drawing.Color.White;
			this.comboHook.FormattingEnabled = true;
			this.comboHook.IntegralHeight = false;
			this.comboHook.Location = new System.Drawing.Point(56, 291);
			this.comboHook.MaxDropDownItems = 10;
			this.comboHook.Name = "comboHook";
			this.comboHook.Size = new System.Drawing.Size(150, 22);
			this.comboHook.TabIndex = 4;
			this.comboHook.SelectedIndexChanged += new System.EventHandler(this.comboHook_SelectedIndexChanged);
			// 
			// comboMedia
			// 
			this.comboMedia.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
			this.comboMedia.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboMedia.DropDownHeight = 180;
			this.comboMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboMedia.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboMedia.ForeColor = System.Drawing.Color.White;
			this.comboMedia.FormattingEnabled = true;
			this.comboMedia.IntegralHeight = false;
			this.comboMedia.Location = new System.Drawing.Point(56, 235);
			this.comboMedia.MaxDropDownItems = 10;
			this.comboMedia.Name = "comboMedia";
			this.comboMedia.Size = new System.Drawing.Size(176, 22);
			this.comboMedia.TabIndex = 3;
			this.comboMedia.SelectedIndexChanged += new System.EventHandler(this.comboMedia_SelectedIndexChanged);
			// 
			// comboExOrder
			// 
			this.comboExOrder.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
			this.comboExOrder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboExOrder.DropDownHeight = 180;
			this.comboExOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboExOrder.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboExOrder.ForeColor = System.Drawing.Color.White;
			this.comboExOrder.FormattingEnabled = true;
			this.comboExOrder.IntegralHeight = false;
			this.comboExOrder.Location = new System.Drawing.Point(56, 179);
			this.comboExOrder.MaxDropDownItems = 10;
			this.comboExOrder.Name = "comboExOrder";
			this.comboExOrder.Size = new System.Drawing.Size(176, 22);
			this.comboExOrder.TabIndex = 2;
			this.comboExOrder.SelectedIndexChanged += new System.EventHandler(this.comboExOrder_SelectedIndexChanged);
			// 
			// comboHotkey
			// 
			this.comboHotkey.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
			this.comboHotkey.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboHotkey.DropDownHeight = 180;
			this.comboHotkey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboHotkey.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboHotkey.ForeColor = System.Drawing.Color.White;
			this.comboHotkey.FormattingEnabled = true;
			this.comboHotkey.IntegralHeight = false;
			this.comboHotkey.Location = new System.Drawing.Point(56, 123);
			this.comboHotkey.MaxDropDownItems = 10;
			this.comboHotkey.Name = "comboHotkey";
			this.comboHotkey.Size = new System.Drawing.Size(176, 22);
			this.comboHotkey.TabIndex = 1;
			this.comboHotkey.SelectedIndexChanged += new System.EventHandler(this.comboHotkey_SelectedIndexChanged);
			// 
			// comboMouse
			// 
			this.comboMouse.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
			this.comboMouse.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboMouse.DropDownHeight = 180;
			this.comboMouse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboMouse.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboMouse.ForeColor = System.Drawing.Color.White;
			this.comboMouse.FormattingEnabled = true;
			this.comboMouse.IntegralHeight = false;
			this.comboMouse.Location = new System.Drawing.Point(56, 67);
			this.comboMouse.MaxDropDownItems = 10;
			this.comboMouse.Name = "comboMouse";
			this.comboMouse.Size = new System.Drawing.Size(176, 22);
			this.comboMouse.TabIndex = 0;
			this.comboMouse.SelectedIndexChanged += new System.EventHandler(this.comboMouse_SelectedIndexChanged);
			// 
			// HookBtn
			// 
			this.HookBtn.BackColor = System.Drawing.Color.Transparent;
			this.HookBtn.DialogResult = System.Windows.Forms.DialogResult.None;
			this.HookBtn.DownImage = global::G70.Properties.Resources.MoreBtned;
			this.HookBtn.HoverImage = global::G70.Properties.Resources.MoreBtning;
			this.HookBtn.IsSmall = false;
			this.HookBtn.Location = new System.Drawing.Point(212, 292);
			this.HookBtn.Name = "HookBtn";
			this.HookBtn.NormalImage = global::G70.Properties.Resources.MoreBtn;
			this.HookBtn.Size = new System.Drawing.Size(20, 20);
			this.HookBtn.TabIndex = 91;
			this.HookBtn.TabStop = false;
			this.HookBtn.Tag = "0";
			this.HookBtn.ToolTipText = null;
			this.HookBtn.Click += new System.EventHandler(this.MoreBtn_Click);
			// 
			// CommandEditForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.BackgroundImage = global::G70.Properties.Resources.CommandEditForm;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(250, 396);
			this.ControlBox = false;
			this.Controls.Add(this.HookBtn);
			this.Controls.Add(this.btnSure);
			this.Controls.Add(this.comboHook);
			this.Controls.Add(this.labHook);
			this.Controls.Add(this.comboMedia);
			this.Controls.Add(this.comboExOrder);
			this.Controls.Add(this.comboHotkey);
			this.Controls.Add(this.comboMouse);
			this.Controls.Add(this.labMouse);
			this.Controls.Add(this.labHotkey);
			this.Controls.Add(this.labMedia);
			this.Controls.Add(this.labExOrder);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnCancel);
			this.DoubleBuffered = true;
			this.ForeColor = System.Drawing.Color.White;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommandEditForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.CommandEditForm_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSure)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HookBtn)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#endregion 

		/// <summary>
		/// 析构
		/// </summary>
		~CommandEditForm()
		{

		}

        /// <summary>
        /// 设置窗体样式
        /// </summary>
        public void SetFrmStyle()
        {
            //防止窗体移动时闪烁
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }
        //防止闪烁
        protected override CreateParams CreateParams
        {
            get {
                CreateParams param = base.CreateParams;
                if (!DesignMode)
                {
                    // Adds the Win32 WS_EX_COMPOSITED extended style, so the window and its
                    // children are painted together off-screen. This is skipped in the designer.
                    param.ExStyle |= 0x02000000;
                }
                return param;
            }
        }

		#region Attribute

		/// <summary>
		/// ConfigForm的引用
		/// </summary>
		private CommandForm commandFrm;
		/// <summary>
		/// Must be assigned before the form is shown. The Load handler reads its directory, and the
		/// confirm, wheel and macro paths all call into it, so a null owner throws on load.
		/// </summary>
		public CommandForm _mycommandFrm
		{
			set
			{
				commandFrm = value;
			}
			get
			{
                return commandFrm;

            }
		}
		#endregion
        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before HookBtn and
        /// comboHook are adjusted below.
        /// </summary>
        public CommandEditForm(int kTag, int DataTem, ArrayList krAllInTem, int addcommandmode)
            : this()
        {
            keyTag = kTag;
            data = DataTem;
            m_sKeyRecord = krAllInTem;
            m_naddcommandmode = addcommandmode;
            // In the two add or edit modes, the macro editor button is hidden and the macro list
            // is widened from 150 to 176. It then spans 56 to 232, the same right edge as the
            // other four lists.
            if (addcommandmode == Common.addcommandmode[1] || addcommandmode == Common.addcommandmode[2])
            {
                HookBtn.Visible = false;
                comboHook.Size = new Size(176,22);
            }
        }

		/// <summary>
		/// 初始化下拉列表框的选项
		/// 从XML文件中载入各种选项
		/// </summary>
        void InitCombo()
		{
            int i;
            // Wheel tags get eleven mouse entries (language items 47 to 57); every other key gets
            // nine (47 to 55). This means mouse indices 9 and 10, which isPointerNormal tests for,
            // can only be chosen for tags 5 and 6.
            if (keyTag == 5 || keyTag == 6)//滚轮只有这两种按键能添加
            {
                comboMouse.Items.AddRange(new object[] { FrmMain.FrmMy.liCurrentLan[47], FrmMain.FrmMy.liCurrentLan[48],
                FrmMain.FrmMy.liCurrentLan[49], FrmMain.FrmMy.liCurrentLan[50], FrmMain.FrmMy.liCurrentLan[51], FrmMain.FrmMy.liCurrentLan[52],
                FrmMain.FrmMy.liCurrentLan[53], FrmMain.FrmMy.liCurrentLan[54], FrmMain.FrmMy.liCurrentLan[55], FrmMain.FrmMy.liCurrentLan[56], FrmMain.FrmMy.liCurrentLan[57]});
            }
            else
            {
                comboMouse.Items.AddRange(new object[] { FrmMain.FrmMy.liCurrentLan[47], FrmMain.FrmMy.liCurrentLan[48],
                FrmMain.FrmMy.liCurrentLan[49], FrmMain.FrmMy.liCurrentLan[50], FrmMain.FrmMy.liCurrentLan[51], FrmMain.FrmMy.liCurrentLan[52],
                FrmMain.FrmMy.liCurrentLan[53], FrmMain.FrmMy.liCurrentLan[54], FrmMain.FrmMy.liCurrentLan[55]});
            }
            
           
            comboHotkey.Items.AddRange(new object[] {FrmMain.FrmMy.liCurrentLan[58], FrmMain.FrmMy.liCurrentLan[59],
                FrmMain.FrmMy.liCurrentLan[60], FrmMain.FrmMy.liCurrentLan[61], FrmMain.FrmMy.liCurrentLan[62],
                FrmMain.FrmMy.liCurrentLan[63], FrmMain.FrmMy.liCurrentLan[64], FrmMain.FrmMy.liCurrentLan[65], FrmMain.FrmMy.liCurrentLan[66], FrmMain.FrmMy.liCurrentLan[67]});

            comboExOrder.Items.AddRange(new object[] {FrmMain.FrmMy.liCurrentLan[68], FrmMain.FrmMy.liCurrentLan[69],
                FrmMain.FrmMy.liCurrentLan[70], FrmMain.FrmMy.liCurrentLan[71], FrmMain.FrmMy.liCurrentLan[72], FrmMain.FrmMy.liCurrentLan[73], FrmMain.FrmMy.liCurrentLan[74]});

            comboMedia.Items.AddRange(new object[] {FrmMain.FrmMy.liCurrentLan[75], FrmMain.FrmMy.liCurrentLan[76],
                FrmMain.FrmMy.liCurrentLan[77], FrmMain.FrmMy.liCurrentLan[78], FrmMain.FrmMy.liCurrentLan[79],
                FrmMain.FrmMy.liCurrentLan[80], FrmMain.FrmMy.liCurrentLan[81]});

            // Only the macro list is cleared here. The other four lists are filled by AddRange on
            // each call, so this method is meant to run once per form, from the Load handler.
            comboHook.Items.Clear();
            
            _myXml.ReadHooks(ExConfigXMLDir);
            hooksnum = _myXml.HooksNum;
            // With no macros, comboHook stays empty, so a data value in the macro range cannot be
            // selected afterwards.
            if (hooksnum > 0)
            {
                for (i = 0; i < hooksnum; i++)
                {
                    comboHook.Items.Add(_myXml.liHookName[i]);
                }
            }
		}
		
		/// <summary>
		/// 初始化下拉列表框的选中项
		/// </summary>
		private void InitSelectIndex()
		{
            //由data来判断是属于哪一类选项
            if (data >= Common.limit[0] && data < Common.limit[1])//Mouse
			{
				// The mouse position is data itself, with no offset, because SaveData stores the
				// mouse index directly. Assigning an index at or above the item count, such as 9
				// for a non-wheel key, throws.
				comboMouse.SelectedIndex = data;
				comboHotkey.SelectedIndex = -1;
				comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = -1;
                comboHook.SelectedIndex = -1;
			}

            // Each block subtracts the same bound that SaveData adds. For example, with limit[1]
            // at L, data L + 2 selects the third extra command. Extra, media and hotkey use bounds
            // 1, 2 and 3, in that order.
            if (data >= Common.limit[1] && data < Common.limit[2])//ExOrder
            {
				comboMouse.SelectedIndex = -1;
				comboHotkey.SelectedIndex = -1;
                comboExOrder.SelectedIndex = data - Common.limit[1];
                comboMedia.SelectedIndex = -1;
                comboHook.SelectedIndex = -1;
			}

            if (data >= Common.limit[2] && data < Common.limit[3])//Media
            {
				comboMouse.SelectedIndex = -1;
				comboHotkey.SelectedIndex = -1;
				comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = data - Common.limit[2];
                comboHook.SelectedIndex = -1;
			}

            if (data >= Common.limit[3] && data < Common.limit[4])//Hotkey
            {
				comboMouse.SelectedIndex = -1;
				comboHotkey.SelectedIndex = data - Common.limit[3];
				comboExOrder.SelectedIndex = -1;
				comboMedia.SelectedIndex = -1;
                comboHook.SelectedIndex = -1;
			}

            // Macros start at limit[5]. A value from limit[4] up to limit[5], or outside all the
            // ranges, matches no block and leaves every list unselected.
            if (data >= Common.limit[5] && data < Common.limit[6])//Hook
            {
                comboMouse.SelectedIndex = -1;
                comboHotkey.SelectedIndex = -1;
                comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = -1;
                // The index must be below the number of macros read in InitCombo. If the macro
                // file now holds fewer entries than data - Common.limit[5], the assignment throws.
                comboHook.SelectedIndex = data - Common.limit[5];
            }
		}

		private void CommandEditForm_Load(object sender, System.EventArgs e)
		{
            SetLanguage();//更改语言
            // The new Bitmap is a separate image built from the current background, used only to
            // compute the window region. The using block disposes it once the region is set.
            using (Bitmap regionImg = new Bitmap(FrmMain.FrmMy.CurCommandEditImg))
            {
                BitmapRegion.CreateControlRegion(this, regionImg);
            }
            // The order matters. The directory must be known before InitCombo reads the macros,
            // and the lists must be filled before InitSelectIndex sets their indices.
            ExConfigXMLDir = _mycommandFrm.m_sSeltCogDir;
			InitCombo();
			InitSelectIndex();
		}
        //保存选中项至Data
        private void SaveData()
        {
            // The checks run in a fixed order, and a later group overwrites an earlier one. Since
            // the selection handlers leave only one list selected, at most one block normally
            // applies. With none selected, data and _seleName keep their previous values.
            if (comboMouse.SelectedIndex != -1)
            {
                data = comboMouse.SelectedIndex;//mouse
                _seleName = comboMouse.SelectedItem.ToString();
            }

            if (comboHotkey.SelectedIndex != -1)
            {
                data = comboHotkey.SelectedIndex + Common.limit[3];//keyboard
                _seleName = comboHotkey.SelectedItem.ToString();
            }

            if (comboExOrder.SelectedIndex != -1)
            {
                data = comboExOrder.SelectedIndex + Common.limit[1];//post
                _seleName = comboExOrder.SelectedItem.ToString();
            }

			if (comboMedia.SelectedIndex != -1)
			{
				data = comboMedia.SelectedIndex + Common.limit[2];//media
                _seleName = comboMedia.SelectedItem.ToString();
			}

            // The macro name shown to the owner is prefixed with language item 82. The encoded
            // value uses limit[5], the same bound InitSelectIndex subtracts.
            if (comboHook.SelectedIndex != -1)
            {
                // Each group is stored as its lower bound in Common.limit plus its list position,
                // and InitSelectIndex subtracts the same bounds. For example, the third macro
                // gives data 102.
                data = Common.limit[5] + comboHook.SelectedIndex;//hook
                _seleName = FrmMain.FrmMy.liCurrentLan[82] + comboHook.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// 判断是否能关闭鼠标正常模式
        /// </summary>
        public void isPointerNormal()
        {
            //判断是否为关闭鼠标正常模式或者鼠标的向上滚动和向下滚动
            if (_mycommandFrm._conKeyVar[17] == 0)
            {
                // When wheel mode is 0 and a wheel tag gets something other than its own special
                // entry (tag 5 with 9, tag 6 with 10), the mode switches to 2 and is pushed to the
                // setup form.
                if ((keyTag == 5 && data != 9) || (keyTag == 6 && data != 10))
                {
                    _mycommandFrm._conKeyVar[17] = 2;
                    FrmMain.FrmMy.setupFrm.RestoreWheelMode(_mycommandFrm._conKeyVar[17]);
                }
            }
            // In mode 2, with either flag still set on the owner, choosing the special entry again
            // for a wheel tag records it in commandData.
            if (_mycommandFrm._conKeyVar[17] == 2 && (_mycommandFrm.isUpPointNormal || _mycommandFrm.isDownPointNormal))
            {
                if (keyTag == 5 && data == 9)
                {
                    _mycommandFrm.commandData[5] = 9;
                }
                else if (keyTag == 6 && data == 10)
                {
                    _mycommandFrm.commandData[6] = 10;
                }

                // Only when both wheel tags hold their special entries again, 9 for tag 5 and 10
                // for tag 6, are the flags cleared and the mode returned to 0.
                if (_mycommandFrm.commandData[5] == 9 && _mycommandFrm.commandData[6] == 10)
                {
                    _mycommandFrm.isUpPointNormal = false;
                    _mycommandFrm.isDownPointNormal = false;
                    _mycommandFrm._conKeyVar[17] = 0;
                    FrmMain.FrmMy.setupFrm.RestoreWheelMode(_mycommandFrm._conKeyVar[17]);
                }
            }
        }
		
		#region Event

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();

        }
		/// <summary>
		/// 将信息传递到ConfigForm中去
		/// 并关闭该窗体
		/// </summary>
		private void btnSure_Click(object sender, System.EventArgs e)
		{
            // Stays false in modes 1 and 2 when the owner rejects the command, which keeps the
            // dialog open so the user can choose again.
            bool ifReceveSuccess = false;//如果返回为false则不关掉窗口
            SaveData();
            switch(m_naddcommandmode)
            {
                // Mode 0 hands over the tag and key record as well, and checks the wheel mode
                // after the owner has the new value. Because isPointerNormal reads data, SaveData
                // has to run first.
                case 0:
                    _mycommandFrm.ReveData(keyTag, data,_seleName, m_sKeyRecord);
                    isPointerNormal();//判断是否能关闭鼠标正常模式
                    Close();
                    break;
                //添加快捷键
                case 1:
                    // The owner decides whether the command is accepted. Only a true result closes
                    // the dialog.
                    ifReceveSuccess = _mycommandFrm.addCommand(data,_seleName);//添加快捷键
                    if(ifReceveSuccess == true)
                    {
                        Close();
                    }
                    break;
                //编辑快捷键
                case 2:
                    ifReceveSuccess = _mycommandFrm.editCommand(data,_seleName);//编辑快捷键
                    if (ifReceveSuccess == true)
                    {
                        Close();
                    }
                    break;
            }
		}

		private void comboMouse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the other lists raises their own handlers. Each handler acts only on a real
			// selection, so those nested calls do nothing and the handlers cannot loop.
			if(comboMouse.SelectedIndex != -1)
			{
				comboHotkey.SelectedIndex = -1;//不在选择其他种类
				comboHotkey.Invalidate();
				comboExOrder.SelectedIndex = -1;
				comboExOrder.Invalidate();
				comboMedia.SelectedIndex = -1;
				comboMedia.Invalidate();
				comboHook.SelectedIndex = -1;
				comboHook.Invalidate();
			}
		}

		private void comboHotkey_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboHotkey.SelectedIndex != -1)
			{
				comboMouse.SelectedIndex = -1; //不在选择其他种类
				comboMouse.Invalidate();
				comboExOrder.SelectedIndex = -1;
				comboExOrder.Invalidate();
				comboMedia.SelectedIndex = -1;
				comboMedia.Invalidate();
				comboHook.SelectedIndex = -1;
				comboHook.Invalidate();
            }
		}

		private void comboExOrder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboExOrder.SelectedIndex != -1)
			{
				comboMouse.SelectedIndex = -1; //不在选择其他种类
				comboMouse.Invalidate();
				comboHotkey.SelectedIndex = -1;
				comboHotkey.Invalidate();
				comboMedia.SelectedIndex = -1;
				comboMedia.Invalidate();
				comboHook.SelectedIndex = -1;
				comboHook.Invalidate();
            }
		}

		private void comboMedia_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboMedia.SelectedIndex != -1)
			{
				comboMouse.SelectedIndex = -1;//不在选择其他种类
				comboMouse.Invalidate();
				comboHotkey.SelectedIndex = -1;
				comboHotkey.Invalidate();
				comboExOrder.SelectedIndex = -1;
				comboExOrder.Invalidate();
				comboHook.SelectedIndex = -1;
				comboHook.Invalidate();
            }
		}

        private void comboHook_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboHook.SelectedIndex != -1)
            {
                comboMouse.SelectedIndex = -1;//不在选择其他种类
                comboMouse.Invalidate();
                comboHotkey.SelectedIndex = -1;
                comboHotkey.Invalidate();
                comboExOrder.SelectedIndex = -1;
                comboExOrder.Invalidate();
                comboMedia.SelectedIndex = -1;
                comboMedia.Invalidate();
            }
        }

		private void MoreBtn_Click(object sender, System.EventArgs e)
		{
			ControlExs.ImageButton mybtn = (ControlExs.ImageButton)sender;

			// The designer sets HookBtn.Tag to "0", so a click on it takes case 0. The other cases
			// do nothing.
			int n = Convert.ToInt16(mybtn.Tag);
			switch(n)
			{
				case 0:
                    // The macro editor gets both this dialog and the owner, so it can call
                    // ReceveExData here and reach the owner directly.
                    sethookFrm = new SetHookForm(m_sKeyRecord);
                    sethookFrm._mycommandeditFrm = this;
                    sethookFrm._mycommandFrm = _mycommandFrm;
					// Shown modally. The macro editor reports back through ReceveExData while this
					// dialog waits, and is disposed when it closes.
					sethookFrm.ShowDialog();
					sethookFrm.Dispose();
					break;
				case 1:
					break;
				case 2:
					break;
				default:
					break;
			}
			
		}
        //接收编辑宏传回来的值
        public void ReceveExData(int ExType,int selectindex)
        {
            switch(ExType)
            {
                case 0:
			        // Reloads the macro list from the configuration directory, because the editor
			        // may have added, renamed or removed macros. When any remain, selectindex must
			        // be below HooksNum or the assignment throws. Selecting it clears the other
			        // lists through comboHook's handler.
			        comboHook.Items.Clear();
                    _myXml.ReadHooks(ExConfigXMLDir);
                    hooksnum = _myXml.HooksNum;
                    if (hooksnum > 0)
                    {
                        for (int i = 0; i < hooksnum; i++)
                        {
                            comboHook.Items.Add(_myXml.liHookName[i]);
                        }
                        comboHook.SelectedIndex = selectindex;
                    }
                    else//宏数量为0的情况下，data重新定义
                    {
                        // With no macros left, data falls back to the owner's value for this key,
                        // the owner saves its file, and InitSelectIndex reselects from that value.
                        // Its macro branch is not used, because comboHook is empty.
                        data = _mycommandFrm.RestoreSelectedKey(keyTag);
                        _mycommandFrm.SaveFile();
                        InitSelectIndex();//清除已被选中的选项
                    }
                    break;
                case 1:
                    break;
                case 2:
                    break;
                default:
                    break;
            }
        }

        #endregion

        private void CommandEditForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Attached to the form and to all five group labels, so pressing any of them moves the
            // window.
            _myCommon.MoveForm(this.Handle);
        }

        #region 控件变色区
        /// <summary>
        /// 根据语言设置对应图片
        /// </summary>
        private void SetImage()
        {
            // This is the same image the Load handler uses to cut the window region, so the
            // painted background and the window shape match.
            this.BackgroundImage = FrmMain.FrmMy.CurCommandEditImg;
        }
        #endregion

        private void SetFont(float fontSize, String fontName)
        {
            // Every font is rebuilt with the same style, unit and character-set value the designer
            // uses. Only the family and size change with the language.
            this.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            labMouse.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            labHotkey.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            labExOrder.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            labMedia.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            labHook.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);

            comboMouse.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            comboHotkey.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            comboExOrder.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            comboMedia.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            comboHook.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);

            btnSure.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnCancel.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
        }

        /// <summary>
        /// 语言设置
        /// </summary>
        private void SetLanguage()
        {
            
            labMouse.Text = FrmMain.FrmMy.liCurrentLan[39];     //鼠标
            labHotkey.Text = FrmMain.FrmMy.liCurrentLan[40];      //热键命令
            labExOrder.Text = FrmMain.FrmMy.liCurrentLan[41];      //附加键盘
            labMedia.Text = FrmMain.FrmMy.liCurrentLan[42];      //媒体键盘
            labHook.Text = FrmMain.FrmMy.liCurrentLan[43];       //键盘宏

            //按扭
            btnSure.Text = FrmMain.FrmMy.liCurrentLan[85];
            btnCancel.Text = FrmMain.FrmMy.liCurrentLan[86];

            // Runs first in the Load handler, so the fonts, texts and background are in place
            // before the window region is cut and the lists are filled.
            SetFont(FrmMain.FrmMy.FontSize, FrmMain.FrmMy.FontName);
            SetImage();
        }

	}

}
