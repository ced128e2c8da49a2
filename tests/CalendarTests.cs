using System;
using System.Data;
using System.IO;
using System.Linq;
using ProjectManagerLib;
using Xunit;

public class CalendarTests
{
    private readonly Calendar calendar = new Calendar();

    public CalendarTests()
    {
        COSystemLib.DataSource.ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    }

    private static DataTable Rows(String sql)
    {
        DataTable result = new DataTable();
        COSystemLib.DataSource.Query(sql, null, result);
        return result;
    }

    private static String[] Lines(DataTable table, params String[] columns)
    {
        return table.Rows.Cast<DataRow>().Select(row => String.Join("|", columns.Select(column => row[column]))).ToArray();
    }

    private static String Day(int days)
    {
        return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
    }

    private static String[] Reminders(long id)
    {
        return Rows("SELECT * FROM System_TimeMessage WHERE RelationID = " + id + " ORDER BY Type").Rows.Cast<DataRow>()
            .Select(row => row["Type"] + " " + DateTime.Parse((String)row["Implementation"]).ToString("yyyy-MM-dd HH:mm")).ToArray();
    }

    [Fact]
    public void AddStoresEntryAndTwoRemindersOnlyWhenAsked()
    {
        long id = calendar.add("Meeting", "Room 3", "Plan", "2026-12-01 09:00", "2026-12-01 10:00", "15", "1", "u1", "0", "2");
        Assert.Equal(new[] { "Meeting|Room 3|1|u1|2" }, Lines(Rows("SELECT * FROM Project_Calender WHERE ID = " + id), "Topic", "Address", "IsWake", "SendUserID", "Status"));
        Assert.Equal(new[] { "1 2026-12-01 08:45", "2 2026-12-01 09:45" }, Reminders(id));
        Assert.Equal(new[] { "u1|Meeting", "u1|Meeting" }, Lines(Rows("SELECT * FROM System_TimeMessage"), "ReceiveUserID", "Title"));
        Assert.All(Lines(Rows("SELECT * FROM System_TimeMessage"), "Url"), url => Assert.EndsWith("CalenderID=" + id + "')", url));

        long plain = calendar.add("Call", "Office", "Prices", "2026-12-01 11:00", "2026-12-01 11:30", "15", "0", "u1", "0");
        Assert.Equal(new[] { "Call|0|" }, Lines(Rows("SELECT * FROM Project_Calender WHERE ID = " + plain), "Topic", "IsWake", "Status"));
        Assert.Empty(Reminders(plain));
    }

    [Fact]
    public void FindByDayListsTheUsersLatestSevenNewestFirst()
    {
        for (int hour = 8; hour < 16; hour++)
        {
            calendar.add("At " + hour, "", "", "2026-12-01 " + hour.ToString("00") + ":15", "2026-12-01 18:00", "", "0", "u1", "0");
        }
        calendar.add("Next day", "", "", "2026-12-02 08:00", "2026-12-02 09:00", "", "0", "u1", "0");
        calendar.add("Not mine", "", "", "2026-12-01 20:00", "2026-12-01 21:00", "", "0", "u2", "0");

        String[] day = Enumerable.Range(9, 7).Reverse().Select(hour => "At " + hour + "|" + hour.ToString("00") + ":15").ToArray();
        Assert.Equal(day, Lines(calendar.findByDay("2026-12-01", "u1"), "Topic", "Start"));
        String[] latest = new[] { "Next day" }.Concat(Enumerable.Range(10, 6).Reverse().Select(hour => "At " + hour)).ToArray();
        Assert.Equal(latest, Lines(calendar.findByDay("", "u1"), "Topic"));
    }

    [Fact]
    public void FindStatusListsTheStatusesUpToTodayOldestFirstWithNames()
    {
        COSystemLib.DataSource.Execute("INSERT INTO System_paramValue VALUES (21, 1, 'Planned'), (21, 2, 'Done'), (22, 1, 'Other')", null);
        calendar.add("Today", "", "", Day(0) + " 08:00", Day(0) + " 09:00", "", "0", "u1", "0", "2");
        calendar.add("Yesterday", "", "", Day(-1) + " 18:00", Day(-1) + " 19:00", "", "0", "u1", "0", "1");
        calendar.add("Tomorrow", "", "", Day(1) + " 08:00", Day(1) + " 09:00", "", "0", "u1", "0", "1");
        calendar.add("Cancelled", "", "", Day(-1) + " 08:00", Day(-1) + " 09:00", "", "0", "u1", "0", "3");
        calendar.add("Not mine", "", "", Day(-1) + " 08:00", Day(-1) + " 09:00", "", "0", "u2", "0", "1");

        DataTable found = calendar.findStatus("1,2", "u1");

        String[] expected = { "Yesterday|" + Day(-1).Substring(5) + "|Planned", "Today|" + Day(0).Substring(5) + "|Done" };
        Assert.Equal(expected, Lines(found, "Topic", "Start", "StatusName"));
    }

    [Fact]
    public void UpdateChangesEntryAndMovesReminders()
    {
        long id = calendar.add("Meeting", "Room 3", "Plan", "2026-12-01 09:00", "2026-12-01 10:00", "15", "1", "u1", "0", "1");

        Assert.Equal(1, calendar.update("Meeting", "Room 5", "Plan", "2026-12-02 14:00", "2026-12-02 15:00", "30", "1", "u1", "0", "2", id.ToString(), id.ToString()));
        Assert.Equal(new[] { "Room 5|2026-12-02 14:00|1|2" }, Lines(Rows("SELECT * FROM Project_Calender"), "Address", "BeginDate", "IsWake", "Status"));
        Assert.Equal(new[] { "1 2026-12-02 13:30", "2 2026-12-02 14:30" }, Reminders(id));

        Assert.Equal(1, calendar.update("Meeting", "Room 6", "Plan", "2026-12-03 14:00", "2026-12-03 15:00", "", "1", "u1", "0", id.ToString()));
        Assert.Equal(new[] { "Room 6|2026-12-03 14:00|0|2" }, Lines(Rows("SELECT * FROM Project_Calender"), "Address", "BeginDate", "IsWake", "Status"));
    }
}
