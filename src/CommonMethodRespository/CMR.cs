using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZensaVik.Models;

namespace ZensaVik.CommonMethodRespository
{
    /// <summary>
    /// Lists the year and month pickers share.
    /// </summary>
    public static class CMR
    {
        /// <summary>
        /// The years from the current one back to 2016, newest first.
        /// </summary>
        public static List<Years> GetYears()
        {
            return Enumerable.Range(2016, DateTime.Now.Year - 2015).Reverse().Select(year => new Years { Year = year }).ToList();
        }

        /// <summary>
        /// The twelve months in calendar order, named in the current culture.
        /// </summary>
        public static List<Months> GetMonths()
        {
            return Enumerable.Range(1, 12).Select(month => new Months { Month = DateTimeFormatInfo.CurrentInfo.GetMonthName(month) }).ToList();
        }
    }
}
