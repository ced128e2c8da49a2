// Stand-in for COSystemLib.Ado.SystemTimeMessage of the office system's common library: timed messages in System_TimeMessage.
using System;

namespace COSystemLib.Ado
{
    public class SystemTimeMessage
    {
        public int add(String receiveUserId, String sendUserId, String title, String url, String type, String relationId, String implementation, String beginDate, String content)
        {
            String sql = "INSERT INTO System_TimeMessage (ReceiveUserID, SendUserID, Title, Url, Type, RelationID, Implementation, BeginDate, Content) VALUES ("
                + Quote(receiveUserId) + ", " + Quote(sendUserId) + ", " + Quote(title) + ", " + Quote(url) + ", " + Quote(type) + ", "
                + Quote(relationId) + ", " + Quote(implementation) + ", " + Quote(beginDate) + ", " + Quote(content) + ")";
            return DataSource.Execute(sql, null);
        }

        public int update(String sendUserId, String title, String implementation, String beginDate, String content, String type, String relationId)
        {
            String sql = "UPDATE System_TimeMessage SET SendUserID = " + Quote(sendUserId) + ", Title = " + Quote(title)
                + ", Implementation = " + Quote(implementation) + ", BeginDate = " + Quote(beginDate) + ", Content = " + Quote(content)
                + " WHERE RelationID = " + Quote(relationId) + " AND Type = " + Quote(type);
            return DataSource.Execute(sql, null);
        }

        private static String Quote(String value)
        {
            return value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";
        }
    }
}
