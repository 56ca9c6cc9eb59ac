/*
 * One global setting, kept as a key/value pair of strings.
 */
using System;

namespace FerretBrowser.entity
{
    public  class GlobalConfigEntity
    {
        public String KeyName;
        public String KeyValue;
    }
}
