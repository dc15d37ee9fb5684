using System;

namespace SiClientServ.Helpers
{
    public class UtilDatasCliServ
    {
        /// <summary>
        /// The earliest sync date: a sync from it fetches everything.
        /// </summary>
        public static DateTime GetDataMinima()
        {
            return new DateTime(1900, 1, 1);
        }
    }
}
