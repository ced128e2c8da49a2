/*
 * Checks which timed messages Calendar files in System_TimeMessage when entries are added and
 * updated. Each test reads the messages back by title as sorted "user time" strings, so whole sets
 * of reminders are compared whatever their insertion order.
 */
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
        // xUnit builds a new instance for each test, so each test starts on its own new database
        // file and sees no rows from another.
        COSystemLib.DataSource.ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    }

    // The timed messages with this title, as "user time", ordered by time.
    private static String[] Reminders(String title)
    {
        DataTable result = new DataTable();
        COSystemLib.DataSource.Query("SELECT ReceiveUserID, Implementation FROM System_TimeMessage WHERE Title = '" + title + "'", null, result);
        // Times are cut to the minute and prefixed with the receiving user, e.g. u1 at 08:45:00 on
        // 1 December 2026 gives "u1 2026-12-01 08:45".
        return result.Rows.Cast<DataRow>()
            .Select(row => row["ReceiveUserID"] + " " + DateTime.Parse((String)row["Implementation"]).ToString("yyyy-MM-dd HH:mm"))
            .OrderBy(line => line).ToArray();
    }

    [Fact]
    public void AddFilesTwoRemindersOnlyWhenAsked()
    {
        // With reminders on and 15 minutes' notice, both add overloads are expected to file two
        // messages, at 09:00 and 10:00 each moved back 15 minutes.
        calendar.add("Meeting", "Room 3", "Plan", "2026-12-01 09:00", "2026-12-01 10:00", "15", "1", "u1", "0");
        calendar.add("Review", "Room 3", "Plan", "2026-12-01 09:00", "2026-12-01 10:00", "15", "1", "u1", "0", "2");
        Assert.Equal(new[] { "u1 2026-12-01 08:45", "u1 2026-12-01 09:45" }, Reminders("Meeting"));
        Assert.Equal(new[] { "u1 2026-12-01 08:45", "u1 2026-12-01 09:45" }, Reminders("Review"));

        calendar.add("Call", "Office", "Prices", "2026-12-01 11:00", "2026-12-01 11:30", "15", "0", "u1", "0");
        calendar.add("Visit", "Office", "Prices", "2026-12-01 11:00", "2026-12-01 11:30", "15", "0", "u1", "0", "1");
        Assert.Empty(Reminders("Call"));
        Assert.Empty(Reminders("Visit"));

        // With an empty notice the messages are expected at the exact begin and end times.
        calendar.add("Lunch", "", "", "2026-12-01 12:00", "2026-12-01 13:00", "", "1", "u2", "0");
        calendar.add("Dinner", "", "", "2026-12-01 18:00", "2026-12-01 19:00", "", "1", "u2", "0", "1");
        Assert.Equal(new[] { "u2 2026-12-01 12:00", "u2 2026-12-01 13:00" }, Reminders("Lunch"));
        Assert.Equal(new[] { "u2 2026-12-01 18:00", "u2 2026-12-01 19:00" }, Reminders("Dinner"));
    }

    [Fact]
    public void UpdateWithReminderMovesBothMessages()
    {
        long id = calendar.add("Meeting", "Room 3", "Plan", "2026-12-01 09:00", "2026-12-01 10:00", "15", "1", "u1", "0", "1");

        // With 30 minutes' notice, 14:00 and 15:00 on 2 December become 13:30 and 14:30.
        calendar.update("Meeting moved", "Room 5", "Plan", "2026-12-02 14:00", "2026-12-02 15:00", "30", "1", "u1", "0", "2", id.ToString(), id.ToString());

        Assert.Equal(new[] { "u1 2026-12-02 13:30", "u1 2026-12-02 14:30" }, Reminders("Meeting moved"));
        // No rows keep the old title, so the update is expected to rewrite the existing messages
        // rather than add new ones.
        Assert.Empty(Reminders("Meeting"));

        calendar.update("Meeting moved", "Room 5", "Plan", "2026-12-03 14:00", "2026-12-03 15:00", "", "1", "u1", "0", "2", id.ToString(), id.ToString());
        Assert.Equal(new[] { "u1 2026-12-03 14:00", "u1 2026-12-03 15:00" }, Reminders("Meeting moved"));
    }
}
