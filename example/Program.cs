/*
 * Adds a meeting with a reminder and a call without one for today, prints the timed messages in
 * System_TimeMessage, then moves the meeting half an hour later and prints them again so the two
 * lists can be compared.
 */
using System;
using System.Data;
using System.IO;
using ProjectManagerLib;

// Keeps a user's schedule as the system's pages do, on a new database file in the temporary folder.
COSystemLib.DataSource.ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
Calendar calendar = new Calendar();
String today = DateTime.Today.ToString("yyyy-MM-dd");
long meeting = calendar.add("Weekly meeting", "Room 3", "Plan the week", today + " 09:00", today + " 10:00", "15", "1", "u1", "0", "1");
// Nine arguments and no status; with "0" in the seventh place the tests expect no timed message
// for this entry.
long call = calendar.add("Call the supplier", "Office", "Prices", today + " 08:00", today + " 08:30", "", "0", "u1", "0");
Console.WriteLine("add returned " + meeting + " (reminder 15 minutes ahead) and " + call + " (no reminder)");
PrintReminders("Reminder messages");
// The meeting's id goes in both of the last two places, as the tests pass it.
int rows = calendar.update("Weekly meeting", "Room 5", "Plan the week", today + " 09:30", today + " 10:30", "15", "1", "u1", "0", "1", meeting.ToString(), meeting.ToString());
Console.WriteLine("update returned " + rows);
PrintReminders("Reminder messages after the change");

static void PrintReminders(String title)
{
    DataTable messages = new DataTable();
    COSystemLib.DataSource.Query("SELECT Title, Implementation FROM System_TimeMessage", null, messages);
    Console.WriteLine(title + ":");
    foreach (DataRow row in messages.Rows)
    {
        Console.WriteLine("  " + String.Join(" | ", row.ItemArray));
    }
}
