/*
 * Stores the optional completion callback, then immediately calls it with null if one was given.
 */
using System;
namespace ZipTools
{
    public class Utils
    {
        /// <summary>
        /// Replaced on every ExecTasks call, including with null.
        /// </summary>
        private Action<string> result;
        public void ExecTasks(string arg = null, Action<string> onCompleted = null)
        {
            result = onCompleted;
            result?.Invoke(null);
        }
    }
}
