  
 /*
  * Describes one input action: its mode, how it is pressed, the key value it carries and the mouse
  * button it names; every property stores and returns its value unchanged.
  */
 namespace G70.Entity
 {
     public class OperateTypeEntity
     {
         /// <summary>
         /// 1一键键盘，2录制键盘按键动作，3鼠标动作，4打开网页，5WIN系统功能键，6其它功能按键，7文本输入
         /// </summary>
         private int operateMode;

         public int OperateMode
         {
             get { return operateMode; }
             set { operateMode = value; }
         }
         /// <summary>
         /// 1单击，2下压，3抬起
         /// </summary>
         private int operateType;

         /// <summary>
         /// Not checked against the listed press kinds, so any int is kept as given.
         /// </summary>
         public int OperateType
         {
             get { return operateType; }
             set { operateType = value; }
         }
         /// <summary>
         /// 功能按键的键值
         /// </summary>
         private string operateContent;

         public string OperateContent
         {
             get { return operateContent; }
             set { operateContent = value; }
         }
         /// <summary>
         /// 鼠标按键：0左建，1右键，2中键
         /// </summary>
         private int mouseButtonIndex;

         /// <summary>
         /// Holds any int, and values outside 0 to 2 are kept as given.
         /// </summary>
         public int MouseButtonIndex
         {
             get { return mouseButtonIndex; }
             set { mouseButtonIndex = value; }
         }
     }
 }
