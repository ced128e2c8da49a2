using System;
using System.Data;

namespace ProjectManagerLib
{
    public class CalendarDaily : COSystemLib.BusinessBase
    {
        public CalendarDaily()
            : base("Project_Calender")
        {
        }
        /// <summary>
        /// 添加日程，状态为空
        /// </summary>
        /// <returns>新日程的ID</returns>
        public long add(String topic, String address, String content, String beginDate, String endDate, String isWake, String isSMSRemind, String userId, String isTo)
        {
            return add(topic, address, content, beginDate, endDate, isWake, isSMSRemind, userId, isTo, null);
        }
        /// <summary>
        /// 添加日程
        /// </summary>
        /// <returns>新日程的ID</returns>
        public long add(String topic, String address, String content, String beginDate, String endDate, String isWake, String isSMSRemind, String userId, String isTo, String Status)
        {
            String sql = "INSERT INTO " + TableName + " (Topic, Address, Content, BeginDate, EndDate, IsWake, IsSMSRemind, SendUserID, IsTo, Status) VALUES ("
                + Quote(topic) + ", " + Quote(address) + ", " + Quote(content) + ", " + Quote(beginDate) + ", " + Quote(endDate) + ", "
                + Quote(isWake) + ", " + Quote(isSMSRemind) + ", " + Quote(userId) + ", " + Quote(isTo) + ", " + Quote(Status) + "); SELECT SCOPE_IDENTITY()";
            DataTable result = new DataTable();
            COSystemLib.DataSource.Query(sql, null, result);
            return Convert.ToInt64(result.Rows[0][0]);
        }
        /// <summary>
        /// 修改日程，状态不变
        /// </summary>
        /// <returns>修改的行数</returns>
        public int update(String topic, String address, String content, String beginDate, String endDate, String isWake, String isSMSRemind, String userId, String isTo, String id)
        {
            return update(topic, address, content, beginDate, endDate, isWake, isSMSRemind, userId, isTo, null, id);
        }
        /// <summary>
        /// 修改日程
        /// </summary>
        /// <returns>修改的行数</returns>
        public int update(String topic, String address, String content, String beginDate, String endDate, String isWake, String isSMSRemind, String userId, String isTo, String Status, String id)
        {
            String sql = "UPDATE " + TableName + " SET Topic = " + Quote(topic) + ", Address = " + Quote(address) + ", Content = " + Quote(content)
                + ", BeginDate = " + Quote(beginDate) + ", EndDate = " + Quote(endDate) + ", IsWake = " + Quote(isWake)
                + ", IsSMSRemind = " + Quote(isSMSRemind) + ", SendUserID = " + Quote(userId) + ", IsTo = " + Quote(isTo);
            if (Status != null)
            {
                sql += ", Status = " + Quote(Status);
            }
            sql += " WHERE ID = " + Quote(id);
            return COSystemLib.DataSource.Execute(sql, null);
        }

        private static String Quote(String value)
        {
            return value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";
        }
    }
}
