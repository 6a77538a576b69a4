/*
 * Holds shared value tables for function ranges and dialog modes, and a drag helper that moves a
 * form with the mouse while the left button is held.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace G70
{
    public class Common
    {
        /// <summary>
        /// 功能值的分段：鼠标0，附加命令20，媒体40，热键60，宏100
        /// </summary>
        public static int[] limit = { 0, 20, 40, 60, 80, 100, 120 };

        /// <summary>
        /// 命令添加方式：0按键，1添加快捷键，2编辑快捷键
        /// </summary>
        public static int[] addcommandmode = { 0, 1, 2 };

        /// <summary>
        /// 按住左键时随鼠标移动窗体
        /// </summary>
        public void MoveForm(IntPtr handle)
        {
            Control frm = Control.FromHandle(handle);
            if (frm == null)
            {
                return;
            }
            Point start = Control.MousePosition;
            Point origin = frm.Location;
            // Polls the mouse every 10 ms, pumping messages so the form keeps repainting. For
            // example, start (100,100), origin (50,50) and the mouse at (130,90) put the form at
            // (80,40).
            while ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
            {
                Point now = Control.MousePosition;
                frm.Location = new Point(origin.X + now.X - start.X, origin.Y + now.Y - start.Y);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
