  
 /*
  * Carries one command as a numeric type code plus its text, with plain get/set properties that
  * store values unchanged and check neither.
  */
 namespace G70.Entity
 {
     public class CmdEntity
     {
         /// <summary>
         /// 1系统，2中控，3自定义C#应用程序，4WIN系统文本指令，5自定义cmd指令
         /// </summary>
         private int cmdTypeValue;

         /// <summary>
         /// Accepts any int, including codes outside the listed five.
         /// </summary>
         public int cmdType
         {
             get { return cmdTypeValue; }
             set { cmdTypeValue = value; }
         }
         /// <summary>
         /// 指令内容
         /// </summary>
         private string cmdNameValue;

         public string cmdName
         {
             get { return cmdNameValue; }
             set { cmdNameValue = value; }
         }
     }
 }
