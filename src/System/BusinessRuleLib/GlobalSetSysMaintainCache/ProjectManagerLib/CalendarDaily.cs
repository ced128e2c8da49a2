// Stand-in for CalendarDaily, which writes the schedule's table. That table is named only in Calendar.cs's hidden
// strings, which are not decoded here, so this class stores nothing and returns the fixed placeholder 0.
using System;

namespace ProjectManagerLib
{
    /// <summary>
    /// Every overload ignores all its arguments, so empty, null or malformed topics, dates and ids
    /// still give 0 and raise nothing.
    /// </summary>
    public class CalendarDaily
    {
        /// <summary>
        /// 添加日程，状态为空（替身：不保存，返回占位值0）
        /// </summary>
        public long add(String topic, String address, String content, String beginDate, String endDate, String isWake, String isSMSRemind, String userId, String isTo)
        {
            return 0;
        }
        /// <summary>
        /// 添加日程（替身：不保存，返回占位值0）
        /// </summary>
        public long add(String topic, String address, String content, String beginDate, String endDate, String isWake, String isSMSRemind, String userId, String isTo, String Status)
        {
            return 0;
        }
        /// <summary>
        /// 修改日程，状态不变（替身：不保存，返回占位值0）
        /// </summary>
        public int update(String topic, String address, String content, String beginDate, String endDate, String isWake, String isSMSRemind, String userId, String isTo, String id)
        {
            // An id that names no schedule is not reported either; the result is 0 just as for one
            // that does.
            return 0;
        }
        /// <summary>
        /// 修改日程（替身：不保存，返回占位值0）
        /// </summary>
        public int update(String topic, String address, String content, String beginDate, String endDate, String isWake, String isSMSRemind, String userId, String isTo, String Status, String id)
        {
            return 0;
        }
    }
}
