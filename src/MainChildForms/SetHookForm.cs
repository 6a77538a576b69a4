using System.Collections;
using System.Windows.Forms;

namespace G70.MainChildForms
{
    /// <summary>
    /// 编辑宏
    /// </summary>
    public class SetHookForm : Form
    {
        public CommandEditForm _mycommandeditFrm;
        public CommandForm _mycommandFrm;
        private ArrayList keyRecord;

        public SetHookForm(ArrayList keyRecord)
        {
            this.keyRecord = keyRecord;
        }
    }
}
