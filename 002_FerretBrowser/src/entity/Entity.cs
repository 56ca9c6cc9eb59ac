/*
 * Property-bag types with no logic, for a hot-words result and a content list. HotWords carries a
 * success code and a Result. Result groups one Board, a list of Boards entries and a list of
 * Topwords. Descs pairs a name with a Content, whose data list holds Data items with a title,
 * links, a description, a source, an image and two time strings.
 */
using System.Collections.Generic;

namespace FerretBrowser.entity
{
    /// <summary>
    /// Every Board property is a string, including ones named like counts or flags such as
    /// display_num, hasdetail and haspage, so any conversion to numbers or booleans happens in the
    /// code that reads them.
    /// </summary>
    public class Board
    {       
        public string boardid { get; set; }
        public string boardname { get; set; }
        public string boarddesc { get; set; }
        public string boardicon { get; set; }
        public string url { get; set; }
        public string hasword { get; set; }
        public string logid { get; set; }
        public string parentid { get; set; }
        public string isdivsrch { get; set; }
        public string flag { get; set; }

        public string baselinkid { get;set; }
        public string specialcomputer { get;set; }
        public string tpl_var { get; set; }
        public string templateid { get;set; }
        public string mobile_templateid { get; set; }
        public string appearance { get; set; }
        public string display_num { get; set; }
        public string hasdetail { get; set; }
        public string haspage { get; set; }
        public string logtype { get; set; }
    }
    public class Boards
    {
        public string boardid { get; set; }
        public string boardname { get; set; }
        public string categoryid { get; set; }
        public string url { get; set; }
    }
    /// <summary>
    /// Topwords keeps searches and changeRate as integers, while isNew, trend and gentime stay
    /// strings.
    /// </summary>
    public class Topwords
    {
        public string keyword { get; set; }
        public int searches { get; set; }
        public int changeRate { get; set; }
        public string isNew { get;set; }
        public string trend { get; set; }
        public string gentime { get; set; }
    }
    public class Data
    {
        public string title { get; set; }
        public string link { get; set; }
        public string originlink { get; set; }
        public string description { get; set; }
        public string pubDate { get; set; }
        public string source { get; set; }
        public string image { get; set; }

        public string postTime { get; set; }
    }
    /// <summary>
    /// morelink sits beside the data list, so one Content holds a page of Data items plus a single
    /// further link for the whole group.
    /// </summary>
    public class Content
    {
        public string morelink { get; set; }
        public List<Data> data { get; set; }
    }
    public class Descs
    {
        public string name { get; set; }
        public Content content { get; set; }
    }

    public class Result
    {
        public Board board { get; set; }
        public List<Boards> boards { get; set; }
        public List<Topwords> topwords { get; set; }
    }

    public class HotWords
    {
        public int success { get; set; }
        public Result result { get; set; }
    }


}
