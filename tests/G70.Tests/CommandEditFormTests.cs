/*
 * Tests the function dialog against a real main window, using reflection into private fields and
 * handlers. Each test deletes the Config folder first, so the key page starts from defaults and no
 * macro file. Parallel runs are turned off because the folder and the static FrmMain.FrmMy are
 * shared. Dialogs are opened with Show instead of ShowDialog so the test keeps running, and
 * rebuilding FrmMain proves what was saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using G70;
using G70.MainChildForms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace G70.Tests
{
    /// <summary>
    /// Drives the function dialog as the key page opens it, inside the main window as Program creates it.
    /// </summary>
    public class CommandEditFormTests : IDisposable
    {
        private static readonly string configDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
        protected FrmMain main;
        protected CommandForm keys;

        public CommandEditFormTests()
        {
            // Without this, a file left by an earlier test would replace the defaults the asserts
            // expect.
            if (Directory.Exists(configDir))
            {
                Directory.Delete(configDir, true);
            }
            main = new FrmMain();
            main.Show();
            keys = main.commandFrm;
        }

        public void Dispose()
        {
            main.Dispose();
        }

        protected static T Get<T>(object owner, string name)
        {
            // Reads a public or private instance field by name. A misspelt name makes GetField
            // return null and GetValue throw.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        protected static ComboBox Combo(CommandEditForm frm, string name)
        {
            return Get<ComboBox>(frm, name);
        }

        protected static void Press(CommandEditForm frm, string button)
        {
            Get<ControlExs.ImageButton>(frm, button).PerformClick();
        }

        protected CommandEditForm OpenKey(int keyTag)
        {
            return Open(keyTag, keys.commandData[keyTag], Common.addcommandmode[0]);
        }

        protected CommandEditForm Open(int keyTag, int data, int mode)
        {
            // Mirrors CommandForm.OpenEditForm, passing the same krAll list, but without blocking.
            CommandEditForm frm = new CommandEditForm(keyTag, data, keys.krAll, mode);
            frm._mycommandFrm = keys;
            frm.Show();
            return frm;
        }

        private void SetKey(int keyTag, int mouseIndex)
        {
            CommandEditForm frm = OpenKey(keyTag);
            Combo(frm, "comboMouse").SelectedIndex = mouseIndex;
            Press(frm, "btnSure");
        }

        private bool PointerNormalShown()
        {
            // The setup page's check box shows whether the wheel mode is back to 0.
            return Get<CheckBox>(main.setupFrm, "chkPointNormal").Checked;
        }

        [Fact]
        public void OpenForKeyShowsTextsListsAndCurrentFunction()
        {
            // Key 5 holds its default 9, which preselects mouse entry 9. Wheel keys get eleven
            // mouse entries; the left key gets nine.
            CommandEditForm frm = OpenKey(5);
            Assert.Equal("鼠标功能", Get<Label>(frm, "labMouse").Text);
            Assert.Equal("确认", Get<ControlExs.ImageButton>(frm, "btnSure").Text);
            Assert.Equal(11, Combo(frm, "comboMouse").Items.Count);
            Assert.Equal(10, Combo(frm, "comboHotkey").Items.Count);
            Assert.Equal(7, Combo(frm, "comboExOrder").Items.Count);
            Assert.Equal(7, Combo(frm, "comboMedia").Items.Count);
            Assert.Equal(9, Combo(frm, "comboMouse").SelectedIndex);
            Assert.Equal("滚轮向上", Combo(frm, "comboMouse").Text);
            Assert.True(Get<ControlExs.ImageButton>(frm, "HookBtn").Visible);
            Assert.Equal(9, Combo(OpenKey(0), "comboMouse").Items.Count);
        }

        [Theory]
        [InlineData(22, "comboExOrder", 2)]
        [InlineData(45, "comboMedia", 5)]
        [InlineData(63, "comboHotkey", 3)]
        public void DataRangesPreselectTheirList(int data, string list, int index)
        {
            // The value's range picks the list and its offset picks the entry: 22 is 20 + 2 in the
            // extra-command list, 45 is 40 + 5 in media, and 63 is 60 + 3 in hotkeys. Every other
            // list, the macro list too, stays unselected.
            CommandEditForm frm = Open(0, data, Common.addcommandmode[0]);
            foreach (string name in new[] { "comboMouse", "comboHotkey", "comboExOrder", "comboMedia", "comboHook" })
            {
                Assert.Equal(name == list ? index : -1, Combo(frm, name).SelectedIndex);
            }
        }

        [Fact]
        public void PickingInOneListClearsTheOthers()
        {
            CommandEditForm frm = OpenKey(0);
            // Picking in one list clears the earlier pick in another.
            Combo(frm, "comboHotkey").SelectedIndex = 2;
            Assert.Equal(-1, Combo(frm, "comboMouse").SelectedIndex);
            Combo(frm, "comboMedia").SelectedIndex = 1;
            Assert.Equal(-1, Combo(frm, "comboHotkey").SelectedIndex);
            Assert.Equal(1, Combo(frm, "comboMedia").SelectedIndex);
        }

        [Fact]
        public void ConfirmGivesTheKeyItsFunctionAndSavesIt()
        {
            CommandEditForm frm = OpenKey(1);
            // Media entry 1 is value 41, inside the media range starting at 40; confirming closes
            // the dialog.
            Combo(frm, "comboMedia").SelectedIndex = 1;
            Press(frm, "btnSure");
            Assert.True(frm.IsDisposed);
            Assert.Equal(41, keys.commandData[1]);
            Assert.Equal("停止", keys.commandName[1]);
            Assert.Equal("右键：停止", Get<Button[]>(keys, "btnKeys")[1].Text);

            // A new main window rereads KeyConfig.xml, so the values must have been saved.
            main.Dispose();
            main = new FrmMain();
            Assert.Equal(41, main.commandFrm.commandData[1]);
            Assert.Equal("停止", main.commandFrm.commandName[1]);
        }

        [Fact]
        public void WheelModeChangesAndReturnsWhenBothWheelKeysAreBack()
        {
            // Setting tag 5 or 6 to mouse entry 0 moves it off its default, giving mode 2. Entry
            // keyTag + 4, that is 9 or 10, restores it and gives mode 0.
            foreach (int keyTag in new[] { 5, 6 })
            {
                SetKey(keyTag, 0);
                Assert.Equal(2, keys._conKeyVar[17]);
                Assert.False(PointerNormalShown());
                SetKey(keyTag, keyTag + 4);
                Assert.Equal(0, keys._conKeyVar[17]);
                Assert.True(PointerNormalShown());
            }
            // With both wheel keys changed, restoring one keeps mode 2; the mode is 0 only when
            // both are back.
            SetKey(5, 0);
            SetKey(6, 1);
            SetKey(5, 9);
            Assert.Equal(2, keys._conKeyVar[17]);
            SetKey(6, 10);
            Assert.Equal(0, keys._conKeyVar[17]);
        }

        [Fact]
        public void AddCommandIsRefusedWithoutAPickOrForAListedFunction()
        {
            // Add mode hides the macro button and preselects nothing, so a confirm with no pick is
            // refused and the dialog stays open.
            CommandEditForm frm = Open(-1, -1, Common.addcommandmode[1]);
            Assert.False(Get<ControlExs.ImageButton>(frm, "HookBtn").Visible);
            Assert.Equal(-1, Combo(frm, "comboMouse").SelectedIndex);
            Press(frm, "btnSure");
            Assert.False(frm.IsDisposed);
            Combo(frm, "comboHotkey").SelectedIndex = 0;
            Press(frm, "btnSure");
            Assert.True(frm.IsDisposed);

            // Hotkey entry 0, value 60, is already listed, so the second add is refused and the
            // list keeps one item.
            frm = Open(-1, -1, Common.addcommandmode[1]);
            Combo(frm, "comboHotkey").SelectedIndex = 0;
            Press(frm, "btnSure");
            Assert.False(frm.IsDisposed);
            Assert.Equal(new object[] { "复制" }, Get<ListBox>(keys, "lstCommand").Items.Cast<object>().ToArray());
        }

        [Fact]
        public void EditCommandReplacesTheSelectedOneUnlessAnotherHoldsTheFunction()
        {
            Assert.True(keys.addCommand(60, "复制"));
            Assert.True(keys.addCommand(61, "粘贴"));
            ListBox list = Get<ListBox>(keys, "lstCommand");
            list.SelectedIndex = 0;

            // Edit mode with value 60 preselects hotkey entry 0. Hotkey 1 is value 61, held by
            // item 1, so it is refused, while extra command 1 replaces item 0.
            CommandEditForm frm = Open(-1, 60, Common.addcommandmode[2]);
            Assert.Equal(0, Combo(frm, "comboHotkey").SelectedIndex);
            Combo(frm, "comboHotkey").SelectedIndex = 1;
            Press(frm, "btnSure");
            Assert.False(frm.IsDisposed);
            Combo(frm, "comboExOrder").SelectedIndex = 1;
            Press(frm, "btnSure");
            Assert.True(frm.IsDisposed);
            Assert.Equal("计算器", list.Items[0]);
            Assert.Equal("粘贴", list.Items[1]);
        }

        private static void InMacroEditor(CommandEditForm frm, Action<SetHookForm> act)
        {
            Exception error = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            // Ticks run on the UI thread while the macro editor opened by HookBtn is showing. act
            // runs there, and any exception is kept and rethrown with its original stack trace
            // after Press returns.
            timer.Tick += delegate
            {
                SetHookForm hook = frm.sethookFrm;
                if (hook != null && hook.Visible)
                {
                    timer.Stop();
                    try
                    {
                        act(hook);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    hook.Close();
                }
            };
            timer.Start();
            Press(frm, "HookBtn");
            timer.Dispose();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        private static void AddMacro(SetHookForm hook, string name, Keys key)
        {
            // Calls the private key handler directly, as a key press in the keys box would; its
            // sender is unused.
            hook.GetType().GetMethod("txtKeys_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(hook, new object[] { null, new KeyEventArgs(key) });
            Get<TextBox>(hook, "txtName").Text = name;
            Get<Button>(hook, "btnAdd").PerformClick();
        }

        [Fact]
        public void MacrosAddedAndDeletedReportBackToTheDialog()
        {
            CommandEditForm frm = OpenKey(0);
            ComboBox macros = Combo(frm, "comboHook");
            InMacroEditor(frm, hook =>
            {
                // A blank name is refused but leaves A recorded, so 甲 is saved with A and B.
                AddMacro(hook, " ", Keys.A);
                Assert.Empty(macros.Items);
                AddMacro(hook, "甲", Keys.B);
                AddMacro(hook, "乙", Keys.C);
            });
            Assert.Equal(new object[] { "甲", "乙" }, macros.Items.Cast<object>().ToArray());
            // The last macro added is reported, which selects index 1 and clears the mouse pick.
            Assert.Equal(1, macros.SelectedIndex);
            Assert.Equal(-1, Combo(frm, "comboMouse").SelectedIndex);
            Press(frm, "btnSure");
            // Macro entry 1 becomes value 101, which is 100 plus its index.
            Assert.Equal(101, keys.commandData[0]);
            Assert.Equal("宏:乙", keys.commandName[0]);

            frm = OpenKey(0);
            macros = Combo(frm, "comboHook");
            Assert.Equal(1, macros.SelectedIndex);
            InMacroEditor(frm, hook =>
            {
                // Deleting index 1 of two reports min(1, 0) = 0. Deleting the remaining one
                // reports -1 and empties the list.
                Get<ListBox>(hook, "lstHook").SelectedIndex = 1;
                Get<Button>(hook, "btnDelete").PerformClick();
                Assert.Equal(0, macros.SelectedIndex);
                Get<Button>(hook, "btnDelete").PerformClick();
            });
            Assert.Empty(macros.Items);
            // With its macro gone, key 0 falls back to left click, value 0, and the reload shows
            // that this was saved.
            Assert.Equal(0, Combo(frm, "comboMouse").SelectedIndex);
            Assert.Equal(0, keys.commandData[0]);
            main.Dispose();
            main = new FrmMain();
            Assert.Equal("左键单击", main.commandFrm.commandName[0]);
        }

        [Fact]
        public void CancelAndCloseChangeNothing()
        {
            // Both buttons close the dialog without touching key 2, which keeps its default 2.
            foreach (string button in new[] { "btnCancel", "btnClose" })
            {
                CommandEditForm frm = OpenKey(2);
                Combo(frm, "comboHotkey").SelectedIndex = 4;
                Press(frm, button);
                Assert.True(frm.IsDisposed);
                Assert.Equal(2, keys.commandData[2]);
                Assert.Equal("中键单击", keys.commandName[2]);
            }
        }
    }
}
