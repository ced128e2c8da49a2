// Stand-in for COSystemLib.Base.PublicFuction of the office system's common library: text conversions.
using System;

namespace COSystemLib.Base
{
    public class PublicFuction
    {
        public static DateTime CStrToDate(String value)
        {
            DateTime result;
            DateTime.TryParse(value, out result);
            return result;
        }

        public static int CStrToInt(String value)
        {
            int result;
            Int32.TryParse(value, out result);
            return result;
        }
    }
}
