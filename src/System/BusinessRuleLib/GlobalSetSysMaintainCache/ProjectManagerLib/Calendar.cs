/*
 * Stores calendar entries and reads them back. Two query methods build SQL text by joining decoded
 * fragments with TableName and the caller's filters, then fill a new DataTable through
 * COSystemLib.DataSource.Query. The add and update methods hand the record itself to
 * CalendarDaily, choosing a flag from the isWake value. When isWake does not match the decoded
 * constant, they also create or update two SystemTimeMessage entries, one timed from the begin
 * date and one from the end date. Each of those times can be moved earlier by toTime minutes.
 */
using System;
using System.Data;
using COSystemLib.Base;

namespace ProjectManagerLib
{
    public class Calendar : COSystemLib.BusinessBase
    {
        /// <summary>
        /// Hands a fixed decoded name to BusinessBase. The queries below read TableName from the
        /// base class.
        /// </summary>
        public Calendar()
            : base(StringDecoder.Decode("UAByAG8AagBlAGMAdABfAEMAYQBsAGUAbgBkAGUAcgA="))
        {
        }
        /// <summary>
        /// 通过日期查询日程
        /// </summary>
        /// <param name="date">日期 格式 ：yyyy-MM-dd</param>
        /// <returns></returns>
        public DataTable findByDay(String date, String userId)
        {
            // TableName comes right after the opening fragment, so every clause added later
            // depends on this order of concatenation.
            String sql = StringDecoder.Decode("IABTAEUATABFAEMAVAAgAFQAbwBwACAANwAgACoALABDAG8AbgB2AGUAcgB0ACgAYwBoAGEAcgAoADUAKQAsAEIAZQBnAGkAbgBEAGEAdABlACwAMQAwADgAKQAgAEEAcwAgAFMAdABhAHIAdAAgAEYAUgBPAE0AIAA=") + TableName;
            // The date condition is added only for a non-null, non-empty date. Otherwise the query
            // has no date limit.
            if ((date != null) && (!date.Equals("")))
            {
                // Single quotes are doubled so the value cannot close the SQL literal early, for
                // example a'b becomes a''b. The same date is used in both appended fragments.
                sql += StringDecoder.Decode("IABXAEgARQBSAEUAIABCAGUAZwBpAG4ARABhAHQAZQAgAD4APQAgACcA") + date.Replace("'", "''") + StringDecoder.Decode("IAAwADAAOgAwADAAOgAwADAAJwA=");
                sql += StringDecoder.Decode("IABBAE4ARAAgAEIAZQBnAGkAbgBEAGEAdABlACAAPAA9ACAAJwA=") + date.Replace("'", "''") + StringDecoder.Decode("");
            }
            // A null or empty userId skips this block, and with it the closing fragment that only
            // comes after the user condition.
            if ((userId != null) && (!userId.Equals("")))
            {
                sql += StringDecoder.Decode("IABBAE4ARAAgAFMAZQBuAGQAVQBzAGUAcgBJAEQAIAA9ACAAJwA=") + userId.Replace("'", "''") + StringDecoder.Decode("JwAgAE8AcgBkAGUAcgAgAEIAeQAgAEIAZQBnAGkAbgBEAGEAdABlACAAIABEAGUAcwBjACAACgA=");
            }
            // A new table is filled and returned on every call, so callers never share a result.
            DataTable result = new DataTable();
            COSystemLib.DataSource.Query(sql, null, result);
            return result;
        }

        /// <summary>
        /// 通过状态查询日程
        /// </summary>
        /// <param name="Status">状态</param>
        /// <returns></returns>
        public DataTable findStatus(String Status, String userId)
        {
            // The opening text has two decoded parts with TableName between them. Any later
            // conditions are added after the second part.
            String sql = StringDecoder.Decode("IABTAEUATABFAEMAVAAgAEEALgAqACwAcwB1AGIAcwB0AHIAaQBuAGcAKABDAG8AbgB2AGUAcgB0ACgAYwBoAGEAcgAoADEAMAApACwAQgBlAGcAaQBuAEQAYQB0AGUALAAxADIAMAApACwANgAsADUAKQAgAEEAcwAgAFMAdABhAHIAdAAgACwAYwAuAHAAYQByAGEAbQBWAGEAbAB1AGUATgBhAG0AZQAgAGEAcwAgAFMAdABhAHQAdQBzAE4AYQBtAGUAIABGAFIATwBNACAA") + TableName + StringDecoder.Decode("IABBACAACgAgAEwAZQBmAHQAIABKAG8AaQBuACAAUwB5AHMAdABlAG0AXwBwAGEAcgBhAG0AVgBhAGwAdQBlACAAYwAgAG8AbgAgAGEALgBzAHQAYQB0AHUAcwAgAD0AIABjAC4AcABhAHIAYQBtAFYAYQBsAHUAZQAgAGEAbgBkACAAYwAuAHAAYQByAGEAbQBUAHkAcABlAEkAZAAgAD0AIAAyADEAIAAKACAAVwBoAGUAcgBlACAARABhAHQAZQBEAGkAZgBmACgAZABhAHkALABCAGUAZwBpAG4ARABhAHQAZQAsAGcAZQB0AEQAYQB0AGUAKAApACkAPgA9ADAAIAA=");
            // The Status condition is added only when Status is non-null and non-empty.
            if ((Status != null) && (!Status.Equals("")))
            {
                sql += StringDecoder.Decode("IABBAG4AZAAgACAAUwB0AGEAdAB1AHMAIABpAG4AIAAoAA==") + Status + StringDecoder.Decode("KQAgAA==");
            }
            if ((userId != null) && (!userId.Equals("")))
            {
                sql += StringDecoder.Decode("IABBAE4ARAAgAFMAZQBuAGQAVQBzAGUAcgBJAEQAIAA9ACAAJwA=") + userId.Replace("'", "''") + StringDecoder.Decode("JwAgAE8AcgBkAGUAcgAgAEIAeQAgAEIAZQBnAGkAbgBEAGEAdABlACAAIABBAHMAYwAgAAoA");
            }
            DataTable result = new DataTable();
            COSystemLib.DataSource.Query(sql, null, result);
            return result;
        }
        /// <summary>
        /// 添加日程,需要提醒时同时添加定时提醒消息
        /// </summary>
        public long add(String topic, String address, String content, String beginDate, String endDate, String toTime, String isWake, String userId, String isTo)
        {
            // Id stays 0 only if CalendarDaily.add itself returns 0. Both branches overwrite it.
            long Id = 0;
            // isWake must not be null, because Equals is called on it. A match stores the entry
            // only. Any other value stores it with a different flag and schedules two messages.
            if (isWake.Equals(StringDecoder.Decode("MAA=")))
            {
                Id = new CalendarDaily().add(topic, address, content, beginDate, endDate, StringDecoder.Decode("MAA="), StringDecoder.Decode("MAA="), userId, isTo);
            }
            else
            {
                Id = new CalendarDaily().add(topic, address, content, beginDate, endDate, StringDecoder.Decode("MQA="), StringDecoder.Decode("MAA="), userId, isTo);
                COSystemLib.Ado.SystemTimeMessage message = new COSystemLib.Ado.SystemTimeMessage();
                // With no usable toTime, the message time is the beginDate string exactly as
                // given.
                String Implementation = beginDate;
                // The offset is applied only when toTime is non-empty and shorter than 6
                // characters. For example, beginDate 09:30 with toTime "15" gives 09:15. A null
                // toTime throws here.
                if (!toTime.Equals("") && toTime.Length < 6)
                {
                    DateTime beginDates = PublicFuction.CStrToDate(beginDate);
                    beginDates = beginDates.AddMinutes(-PublicFuction.CStrToInt(toTime));
                    // DateTime.ToString uses the current culture, so the stored time text can be
                    // in a different format from the incoming beginDate.
                    Implementation = beginDates.ToString();
                }

                // The link ends with the new Id, so CalendarDaily.add must run before the messages
                // are built.
                String url = StringDecoder.Decode("agBhAHYAYQBzAGMAcgBpAHAAdAA6AHcAaQBuAGQAbwB3AC4AbwBwAGUAbgAoACcALgAuAC8ATwBmAGYAaQBjAGUATQBhAG4AYQBnAGUAbQBlAG4AdAAvAFAAcgBvAGoAZQBjAHQATQBhAG4AYQBnAGUAcgAvAEMAYQBsAGUAbgBkAGEAcgBWAGkAZQB3AEUAdgBlAG4AdABzAC4AYQBzAHAAeAA/AEMAYQBsAGUAbgBkAGUAcgBJAEQAPQA=") + Id + StringDecoder.Decode("");
                // The begin message and the end message differ only in the fifth argument and the
                // run time. Both carry the entry Id so they can be found later.
                message.add(userId, null, topic, url, StringDecoder.Decode("MQA="), Id.ToString(), Implementation, beginDate, StringDecoder.Decode("EWKEduVl118tTvttoFKEduVdXE/QY5KRAf8="));

                //结束
                Implementation = endDate;
                // Same offset rule as for the begin time, applied here to endDate.
                if (!toTime.Equals("") && toTime.Length < 6)
                {
                    DateTime endDates = PublicFuction.CStrToDate(endDate);
                    endDates = endDates.AddMinutes(-PublicFuction.CStrToInt(toTime));
                    Implementation = endDates.ToString();
                }
                // The eighth argument is still beginDate, the same as in the begin message.
                message.add(userId, null, topic, url, StringDecoder.Decode("MgA="), Id.ToString(), Implementation, beginDate, StringDecoder.Decode("EWKEduVl118tTvttoFKEduVdXE/QY5KRAf8="));
            }
            return Id;
        }
        /// <summary>
        /// 添加日程,需要提醒时同时添加定时提醒消息
        /// </summary>
        public long add(String topic, String address, String content, String beginDate, String endDate, String toTime, String isWake, String userId, String isTo, String Status)
        {
            // Same flow as the overload above. The only difference is that Status is forwarded to
            // CalendarDaily.add.
            long Id = 0;
            if (isWake.Equals(StringDecoder.Decode("MAA=")))
            {
                Id = new CalendarDaily().add(topic, address, content, beginDate, endDate, StringDecoder.Decode("MAA="), StringDecoder.Decode("MAA="), userId, isTo, Status);
            }
            else
            {
                Id = new CalendarDaily().add(topic, address, content, beginDate, endDate, StringDecoder.Decode("MQA="), StringDecoder.Decode("MAA="), userId, isTo, Status);
                COSystemLib.Ado.SystemTimeMessage message = new COSystemLib.Ado.SystemTimeMessage();
                String Implementation = beginDate;
                if (!toTime.Equals("") && toTime.Length < 6)
                {
                    DateTime beginDates = PublicFuction.CStrToDate(beginDate);
                    beginDates = beginDates.AddMinutes(-PublicFuction.CStrToInt(toTime));
                    Implementation = beginDates.ToString();
                }
                String url = StringDecoder.Decode("agBhAHYAYQBzAGMAcgBpAHAAdAA6AHcAaQBuAGQAbwB3AC4AbwBwAGUAbgAoACcALgAuAC8ATwBmAGYAaQBjAGUATQBhAG4AYQBnAGUAbQBlAG4AdAAvAFAAcgBvAGoAZQBjAHQATQBhAG4AYQBnAGUAcgAvAEMAYQBsAGUAbgBkAGEAcgBWAGkAZQB3AEUAdgBlAG4AdABzAC4AYQBzAHAAeAA/AEMAYQBsAGUAbgBkAGUAcgBJAEQAPQA=") + Id + StringDecoder.Decode("");
                message.add(userId, null, topic, url, StringDecoder.Decode("MQA="), Id.ToString(), Implementation, beginDate, StringDecoder.Decode("EWKEduVl118tTvttoFKEduVdXE/QY5KRAf8="));

                //结束
                Implementation = endDate;
                if (!toTime.Equals("") && toTime.Length < 6)
                {
                    DateTime endDates = PublicFuction.CStrToDate(endDate);
                    endDates = endDates.AddMinutes(-PublicFuction.CStrToInt(toTime));
                    Implementation = endDates.ToString();
                }
                message.add(userId, null, topic, url, StringDecoder.Decode("MgA="), Id.ToString(), Implementation, beginDate, StringDecoder.Decode("EWKEduVl118tTvttoFKEduVdXE/QY5KRAf8="));
            }
            return Id;
        }
        /// <summary>
        /// 修改日程
        /// </summary>
        public int update(String topic, String address, String content, String beginDate, String endDate, String waketime, String isSMSRemind, String userId, String isTo, String id)
        {
            // The -999 start value is replaced at once by the CalendarDaily result.
            int rows = -999;
            // waketime and isSMSRemind are not forwarded. Fixed decoded flags are sent instead,
            // and no messages are touched.
            rows = new CalendarDaily().update(topic, address, content, beginDate, endDate, StringDecoder.Decode("MAA="), StringDecoder.Decode("MAA="), userId, isTo, id);
            return rows;
        }
        /// <summary>
        /// 修改日程
        /// </summary>
        public int update(String topic, String address, String content, String beginDate, String endDate, String toTime, String isWake, String userId, String isTo, String Status, String id, String CalenderId)
        {
            // rows starts as the parsed id, but both branches replace it with the CalendarDaily
            // result.
            int rows = PublicFuction.CStrToInt(id);
            if (isWake.Equals(StringDecoder.Decode("MAA=")))
            {
                // In this branch the existing timed messages for CalenderId are left as they are.
                rows = new CalendarDaily().update(topic, address, content, beginDate, endDate, StringDecoder.Decode("MAA="), StringDecoder.Decode("MAA="), userId, isTo, Status, id);
            }
            else
            {
                rows = new CalendarDaily().update(topic, address, content, beginDate, endDate, StringDecoder.Decode("MQA="), StringDecoder.Decode("MAA="), userId, isTo, Status, id);
                COSystemLib.Ado.SystemTimeMessage message = new COSystemLib.Ado.SystemTimeMessage();
                String Implementation = beginDate;
                if (!toTime.Equals("") && toTime.Length < 6)
                {
                    DateTime beginDates = PublicFuction.CStrToDate(beginDate);
                    beginDates = beginDates.AddMinutes(-PublicFuction.CStrToInt(toTime));
                    Implementation = beginDates.ToString();
                }
               // The messages are found by CalenderId, not id. The decoded text gets the current
               // time appended, and the sixth argument matches the begin code used in add.
               message.update(null, topic, Implementation, beginDate, StringDecoder.Decode("EWKEduVl118tTvttoFKEduVdXE/QY5KRAf/uTzlljk4=") + DateTime.Now.ToString(), StringDecoder.Decode("MQA="), CalenderId);
                //结束
                Implementation = endDate;
                if (!toTime.Equals("") && toTime.Length < 6)
                {
                    DateTime endDates = PublicFuction.CStrToDate(endDate);
                    endDates = endDates.AddMinutes(-PublicFuction.CStrToInt(toTime));
                    Implementation = endDates.ToString();
                }
                // The end message is updated with the same code that add gave it. The fourth
                // argument is still beginDate, as it was when add created the message.
                message.update(null, topic, Implementation, beginDate, StringDecoder.Decode("EWKEduVl118tTvttoFKEduVdXE/QY5KRAf/uTzlljk4=") + DateTime.Now.ToString(), StringDecoder.Decode("MgA="), CalenderId);
            }
            return rows;
        }
    }
}
