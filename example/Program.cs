using System;
using System.Data;
using ProjectManagerLib;

// Keeps a user's schedule as the system's pages do, on COSystem.db in the working folder.
COSystemLib.DataSource.Execute("INSERT INTO System_paramValue SELECT 21, 1, 'Planned' WHERE NOT EXISTS (SELECT 1 FROM System_paramValue WHERE paramTypeId = 21)", null);
Calendar calendar = new Calendar();
String today = DateTime.Today.ToString("yyyy-MM-dd");
long meeting = calendar.add("Weekly meeting", "Room 3", "Plan the week", today + " 09:00", today + " 10:00", "15", "1", "u1", "0", "1");
long call = calendar.add("Call the supplier", "Office", "Prices", today + " 08:00", today + " 08:30", "", "0", "u1", "0");
Console.WriteLine("Added entries " + meeting + " (reminder 15 minutes ahead) and " + call + " (no reminder)");
Print("Planned entries up to today", calendar.findStatus("1", "u1"));
Print("Today's entries, newest first", calendar.findByDay(today, "u1"));
calendar.update("Weekly meeting", "Room 5", "Plan the week", today + " 09:30", today + " 10:30", "15", "1", "u1", "0", "1", meeting.ToString(), meeting.ToString());
Print("Planned entries after the change", calendar.findStatus("1", "u1"));
DataTable messages = new DataTable();
COSystemLib.DataSource.Query("SELECT Type, Implementation, Title, Url FROM System_TimeMessage WHERE RelationID = " + meeting, null, messages);
Print("Its reminder messages, moved", messages);

static void Print(String title, DataTable table)
{
    Console.WriteLine(title + ":");
    foreach (DataRow row in table.Rows)
    {
        Console.WriteLine("  " + String.Join(" | ", row.ItemArray));
    }
}
