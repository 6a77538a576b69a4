// Stand-in for the outside control library ControlExs (ImageButton), which no package registry serves.
// Holds only the members that this program uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlExs
{
    /// <summary>
    /// A picture-box button: NormalImage, HoverImage under the mouse, DownImage while pressed,
    /// with its Text centred in its Font.
    /// </summary>
    public class ImageButton : PictureBox, IButtonControl, ISupportInitialize
    {
        private Image normalImage;
        private string toolTipText;
        private ToolTip toolTip;

        public Image NormalImage
        {
            get { return normalImage; }
            set { normalImage = value; Image = value; }
        }

        public Image HoverImage { get; set; }

        public Image DownImage { get; set; }

        public bool IsSmall { get; set; }

        public DialogResult DialogResult { get; set; }

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value;
                if (toolTip == null && !string.IsNullOrEmpty(value))
                {
                    toolTip = new ToolTip();
                }
                if (toolTip != null)
                {
                    toolTip.SetToolTip(this, value);
                }
            }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Image = HoverImage ?? normalImage;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Image = normalImage;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Image = DownImage ?? normalImage;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Image = ClientRectangle.Contains(e.Location) ? (HoverImage ?? normalImage) : normalImage;
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(pe.Graphics, Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
