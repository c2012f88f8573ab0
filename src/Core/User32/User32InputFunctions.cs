using RenlaTo.Core.Enums;
using RenlaTo.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RenlaTo.Core.User32
{
    public static class User32InputFunctions
    {
        private const uint _mouseEventLeftDown = 0x0002;
        private const uint _mouseEventLeftUp = 0x0004;
        private const uint _mouseEventRightDown = 0x0008;
        private const uint _mouseEventRightUp = 0x0010;
        private const uint _keyEventKeyUp = 0x0002;

        [DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);

        [DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, int dx, int dy, uint dwData, UIntPtr dwExtraInfo);

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        public static void SetCursorPosition(int x, int y)
        {
            SetCursorPos(x, y);
        }

        /// <summary>
        /// Presses and releases the button that the ClickType description names.
        /// </summary>
        public static void SendMouseClick(string clickType, int x, int y)
        {
            var rightClick = clickType == ClickType.RightClick.GetDescription();
            mouse_event(rightClick ? _mouseEventRightDown : _mouseEventLeftDown, x, y, 0, UIntPtr.Zero);
            mouse_event(rightClick ? _mouseEventRightUp : _mouseEventLeftUp, x, y, 0, UIntPtr.Zero);
        }

        /// <summary>
        /// Each row names a key as in System.Windows.Forms.Keys in its "Selected Key" column and an
        /// action in "Selected Action": "Key Press", "Key Down" or "Key Up". With keyUpDefault "Yes"
        /// the keys still down are released at the end.
        /// </summary>
        public static Task SendKeys(IAutomationEngineInstance engine, DataTable keyActions, string keyUpDefault)
        {
            var keysDown = new HashSet<byte>();
            foreach (DataRow row in keyActions.Rows)
            {
                var key = (byte)(Keys)Enum.Parse(typeof(Keys), row["Selected Key"].ToString(), true);
                var action = row["Selected Action"].ToString();

                if (action != "Key Up")
                {
                    keybd_event(key, 0, 0, UIntPtr.Zero);
                    keysDown.Add(key);
                }
                if (action != "Key Down")
                {
                    keybd_event(key, 0, _keyEventKeyUp, UIntPtr.Zero);
                    keysDown.Remove(key);
                }
            }

            if (keyUpDefault == "Yes")
            {
                foreach (var key in keysDown)
                    keybd_event(key, 0, _keyEventKeyUp, UIntPtr.Zero);
            }

            return Task.CompletedTask;
        }
    }
}
