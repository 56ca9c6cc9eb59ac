/*
 * Generic holder exposing a single typed value property and nothing else.
 */
using System.ComponentModel.DataAnnotations;
using Helper.LxModels;

namespace Helper.AlvoLin
{
    public class SettingInfo<T>
    {
        public T value { get; set; }
    }
}
