/*
 * Plain row holder for one record, keyed by ID, with text codes, names and a group, plus long
 * counters that include Total, Sort, Grade and Awards.
 */
namespace FerretBrowser.entity
{
    public class CspEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public string ProvinceCode;
        public string Name;
        public string Code;
        public string GroupName;
        public long number;
        public long transfer;
        public long souvenir;
        public long work;
        public long Total;
        public long Sort;
        public long Grade;
        public long Awards;
    }
}
