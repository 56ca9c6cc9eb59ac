using System;
using System.Windows.Forms;

namespace Helper
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs action on the control's UI thread: through Invoke when called from another
        /// thread, directly otherwise.
        /// </summary>
        public static void InvokeEx(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
        /// <summary>
        /// The control or one of its children has the keyboard focus.
        /// </summary>
        public static bool IsFocussed(this Control control)
        {
            return control.ContainsFocus;
        }
    }
}
