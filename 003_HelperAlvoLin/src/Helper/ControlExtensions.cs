using System;
using System.Windows.Forms;

namespace Helper
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs action on the control's UI thread: through Invoke when called from another
        /// thread, directly otherwise. A control without a window yet asks its parents, as .NET's
        /// InvokeRequired does (Mono's answers false for it, and the window would then be made on
        /// the calling thread).
        /// </summary>
        public static void InvokeEx(this Control control, Action action)
        {
            while (!control.IsHandleCreated && control.Parent != null)
                control = control.Parent;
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
