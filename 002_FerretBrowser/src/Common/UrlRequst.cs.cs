/*
 * Remembers which URLs were requested within the last 60 seconds in a shared static set. Every
 * lookup, add or remove normalizes the URL first and drops entries 60 or more seconds old.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FerretBrowser.Common
{
    public struct UrlRequst
    {
        private static HashSet<UrlRequst> UrlRequsts = new HashSet<UrlRequst>();

        public string Url;
        public DateTime CreateTime;

        public UrlRequst(string Url)
        {
            this.Url = Url;
            CreateTime = DateTime.Now;
        }

        public static bool isContainUrlRequst(string Url)
        {
            Url = PreUrl(Url);
            UrlRequsts.RemoveWhere(req => Helper.DateHelper.getTimeSpanSeconds(req.CreateTime) >= 60d);
            // With no match, FirstOrDefault yields a default struct whose Url is null, so a null
            // Url means the URL is absent.
            return UrlRequsts.Where(req => req.Url == Url).FirstOrDefault().Url != null;
        }

        public static UrlRequst AddUrlRequst(string Url)
        {
            Url = PreUrl(Url);
            // Removing first keeps one entry per URL and restarts its 60-second window.
            RemoveUrlRequst(Url);
            var urlReq = new UrlRequst(Url);
            UrlRequsts.Add(urlReq);
            return urlReq;
        }

        public static void RemoveUrlRequst(string Url)
        {
            Url = PreUrl(Url);
            UrlRequsts.RemoveWhere(req => Helper.DateHelper.getTimeSpanSeconds(req.CreateTime) >= 60d || req.Url == Url);
        }

        private static string PreUrl(string Url)
        {
            // Only one trailing slash is cut, before trimming: "a/ " stays "a/".
            if (Url.EndsWith("/"))
            {
                Url = Url.Substring(0, Url.Length - 1);
            }
            return Url.Trim();
        }
    }
}
