/*
 * Loads the first column of every row of a named table once per process into a static cache, then
 * lets each instance step through that cached list like a line reader. ReadLine returns null at
 * the end; Close only rewinds the cursor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;

public class WordMemoryReader
{
    private string TableName = null;
    private List<String> Words = null;
    private int now;
    private int Count;
    /// <summary>
    /// Keyed by table name with the default case-sensitive comparer, so differently cased names
    /// load separately.
    /// </summary>
    private static Dictionary<string, List<string>> SaveData = new Dictionary<string, List<string>>();
    public WordMemoryReader(string TableName)
    {
        this.TableName = TableName;
        if (SaveData.ContainsKey(TableName) == false)
        {
            Words = new List<string>();
            SqlConnection conn = new SqlConnection(GobalData.GetConnectionString());
            // The first column of each row must be a string.
            SqlCommand cmd = new SqlCommand("select * from " + TableName, conn);
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
                Words.Add(dr.GetString(0));
            conn.Close();
            SaveData.Add(TableName, Words);
        }
        else
            SaveData.TryGetValue(TableName, out Words);
        now = 0;
        Count = Words.Count;
    }
    /// <summary>
    /// With three words it returns them in order, then null.
    /// </summary>
    public String ReadLine()
    {
        if (now < Count)
        {
            now = now + 1;

            return Words[now - 1];
        }
        return null;
    }
    public void Close()
    {
        now = 0;
    }

    public bool EndOfStream
    {
        get
        {
            // An empty table reports end of stream at once.
            if (now == Count)
                return true;
            return false;
        }
    }
}
