/*
 * Runs a file search against SQL Server on a background thread and collects matching rows in a
 * list that callers read while it grows. SelectByKeyword stores the IP and type filters, splits
 * the keywords and starts ThreadRunning. ThreadRunning runs up to three queries in turn: a name
 * match on the full keyword, a path match under the directories found by that first query, and a
 * prefix match on each remaining keyword. Directory rows from the first query are held apart and
 * merged into the results either at once or at the end. It stops early once the row cap is
 * reached. WaitFor lets a caller block until the search finishes or enough rows exist for a first
 * page.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Threading;
using System.Text.RegularExpressions;
using IDAL;
using DataModel;

public class DataSearch : IDataSearch
{
    private static string SqlConnString = GobalData.GetConnectionString();
    /// <summary>
    /// Caps the total rows collected; getDataReader sizes each query's TOP from what is left of it.
    /// </summary>
    private int MaxLine = GobalData.GetMaxLine();

    private string FullSearchKeyWord;
    private List<string> SegedSearchKeyword;
    private string SearchIP;
    private string SearchType;
    /// <summary>
    /// SaveData is the result list handed out by GetSearchData; SaveDocumentData holds directory
    /// rows (FileTypeID 0) from the first query, which serve both as results and as path prefixes
    /// for the second query.
    /// </summary>
    private List<DSearchData> SaveData;
    private List<DSearchData> SaveDocumentData;
    /// <summary>
    /// Set by the worker's finally block, or at once when no keywords are given; WaitFor polls it.
    /// </summary>
    private Boolean ThreadFinish;
    /// <summary>
    /// Each instance owns one connection, which ThreadRunning opens and closes around each query in
    /// turn.
    /// </summary>
    private SqlConnection conn = new SqlConnection(SqlConnString);

    public Thread SearchThread = null;

    public DataSearch()
    {
        ThreadFinish = false;
        SaveData = new List<DSearchData>();
        SaveDocumentData = new List<DSearchData>();
        SegedSearchKeyword = new List<string>();
    }

    void IDataSearch.SelectByKeyword(List<string> KeyWords, DPageArgus pageArgus)
    {
        this.SearchIP = pageArgus.IPAddress;
        this.SearchType = pageArgus.FileType;


        // With no keywords no thread is started, so GetStopThread returns null and WaitFor returns
        // immediately.
        if (KeyWords.Count == 0)
        {
            ThreadFinish = true;
            return;
        }

        // The first keyword is the full pattern and is removed from the caller's list; any
        // keywords left become the segmented words, and SegedSearchKeyword then refers to the
        // caller's own list. With one keyword it stays the empty list from the constructor and the
        // third query is skipped.
        FullSearchKeyWord = KeyWords[0];
        KeyWords.RemoveAt(0);
        if (KeyWords.Count > 0)
            SegedSearchKeyword = KeyWords;

        SearchThread = new Thread(new ThreadStart(ThreadRunning));
        SearchThread.Start();
    }

    void IDataSearch.WaitFor()
    {
        // Spins without sleeping and returns once the search has finished or more than 40 rows are
        // in SaveData, even if the worker is still adding rows.
        while (true)
        {
            if (ThreadFinish == true)
                break;
            if (SaveData.Count > 40)
                break;
        }
    }

    Thread IDataSearch.GetStopThread()
    {
        return SearchThread;
    }

    private void ThreadRunning()
    {
        try
        {
            SqlDataReader FirstReturnReader;
            conn.Open();
            // The first query passes isTypeIDZero so directories come back alongside the requested
            // file type.
            FirstReturnReader = getDataReader(MakeFileSelect(), true);

            // isAll false diverts directory rows into SaveDocumentData instead of SaveData.
            InsertSave(FirstReturnReader, false);
            conn.Close();

            // For type "0" the directories go into the results right after the first query, ahead
            // of the later queries' rows; for other types they are appended last.
            if (SearchType == "0")
            {
                insertDocToFile();
            }
            if (SaveData.Count >= GobalData.GetMaxLine())
            {
                return;
            }

            // Second stage: files whose path starts with one of the directories found, at most 20
            // of them.
            string sqlStr = MakeSqlCondition(SaveDocumentData);
            if (sqlStr != "")
            {
                conn.Open();
                SqlDataReader readFocusReturn = getDataReader(sqlStr, false);
                InsertSave(readFocusReturn, true);
                conn.Close();
            }
            if (SaveData.Count >= GobalData.GetMaxLine())
            {
                return;
            }

            // Third stage: file names starting with any segmented keyword, at most 20.
            string sqlStr2 = MakeSqlCondition(SegedSearchKeyword);
            if (sqlStr2 != "")
            {
                conn.Open();
                SqlDataReader readFocusReturn2 = getDataReader(sqlStr2, false);
                InsertSave(readFocusReturn2, true);
                conn.Close();
            }
            if (SaveData.Count >= GobalData.GetMaxLine())
            {
                return;
            }

            if (SearchType != "0")
            {
                insertDocToFile();
            }
        }
        catch (Exception)
        {
            // A failed connection, query or row read ends the search with the rows found so far.
        }
        finally
        {
            // Every way out of the search, an early stop included, closes the connection and
            // marks the search finished here.
            conn.Close();
            ThreadFinish = true;
        }
    }
    private void insertDocToFile()
    {
        foreach(DSearchData folder in SaveDocumentData)
        {
            SaveData.Add(folder);
        }
    }
    /// <summary>
    /// No wildcard is added, so any % in the full keyword is what makes the match partial; only
    /// quotes are doubled, e.g. ab'c becomes 'ab''c'.
    /// </summary>
    private string MakeFileSelect()
    {
        return "[FileName] Like '" + EscapeQuote(FullSearchKeyWord) + "'";
    }
    private string EscapeQuote(string value)
    {
        if (value == null)
            return "";
        return value.Replace("'", "''");
    }
    /// <summary>
    /// Turns a matched %, [ or ' into a form LIKE reads literally: % becomes [%], [ becomes [[], '
    /// becomes ''.
    /// </summary>
    private string RegFilePath(Match RegMat)
    {
        if (RegMat.Value == "%")
        {
            return "[%]";
        }
        if (RegMat.Value == "[")
        {
            return "[[]";
        }
        if (RegMat.Value == "'")
        {
            return "''";
        }
        return "";
    }
    /// <summary>
    /// obj only decides which branch runs and how many terms; the loop indexes the
    /// SegedSearchKeyword or SaveDocumentData field, so obj must be that same list. Terms are
    /// capped at 20 and joined with OR, e.g. words x and y give "FileName Like 'x%'  OR FileName
    /// Like 'y%' "; an empty list gives "" and the caller skips the query.
    /// </summary>
    private string MakeSqlCondition(Object obj)
    {
        Regex reg = new Regex(@"([\[%'])");
        MatchEvaluator evaluator = new MatchEvaluator(RegFilePath);
        int count = 0;
        string retThing = "";
        Boolean isSegWord = false;
        if (obj.GetType() == typeof(List<String>))
        {
            List<String> objs = (List<String>)obj;
            count = objs.Count;
            isSegWord = true;
        }
        else
        {
            List<DSearchData> objs = (List<DSearchData>)obj;
            count = objs.Count;
        }
        if (count > 20)
        {
            count = 20;
        }
        for (int i = 0; i < count; i++)
        {
            if (isSegWord == true)
            {
                string currentString = SegedSearchKeyword[i];
                retThing = retThing + "FileName Like '" + EscapeQuote(currentString) + "%' ";
            }
            else
            {
                DSearchData currentFolder = SaveDocumentData[i];
                retThing = retThing + "FilePath Like '"
                    + reg.Replace(currentFolder.FilePath, evaluator) 
                    + reg.Replace(currentFolder.FileName, evaluator) 
                    + "%' ";
            }
            if (i >= 0 && i < count - 1)
                retThing = retThing + " OR ";
        }
        return retThing;
    }

    /// <summary>
    /// TOP is the room left: MaxLine 100 with 30 saved gives top(70). SearchType "4" adds no type
    /// filter and SearchIP "0" adds no IP filter; otherwise each is passed as a parameter.
    /// </summary>
    private SqlDataReader getDataReader(string sqlStr, bool isTypeIDZero)
    {
        SqlCommand cmd = new SqlCommand();
        cmd.Connection = conn;
        cmd.CommandText = "select  top(" + (MaxLine - SaveData.Count) + ") IPAddress,IPPort,IPUserName,IPPassWord,[FileName],FilePath,FileSize,FileTypeID from FilesView,LoginIP where (" + sqlStr + ") and FilesView.IPID = LoginIP.IPID";


        if (SearchType != "4")
        {

            cmd.CommandText = cmd.CommandText + " and ( FileTypeID = @SearchType";
            cmd.Parameters.AddWithValue("@SearchType", (object)SearchType ?? DBNull.Value);
            // Widens the type filter to also return directories.
            if (isTypeIDZero == true)
            {
                cmd.CommandText = cmd.CommandText + " OR FileTypeID = 0 ";
            }
            cmd.CommandText = cmd.CommandText + ")";
        }
        if (SearchIP != "0")
        {
            cmd.CommandText = cmd.CommandText + " and IPAddress = @SearchIP";
            cmd.Parameters.AddWithValue("@SearchIP", (object)SearchIP ?? DBNull.Value);
        }
        return cmd.ExecuteReader();
    }


    /// <summary>
    /// Columns are read by position in the order of getDataReader's select list; FileSize must be a
    /// 64-bit integer and IPPort and FileTypeID 32-bit integers.
    /// </summary>
    private void InsertSave(SqlDataReader reader, Boolean isAll)
    {
        while (reader.Read())
        {
            DSearchData NewSearchData = new DSearchData(reader.GetString(4),
                reader.GetString(5),
                reader.GetString(0),
                reader.GetInt32(1),
                reader.GetInt64(6),
                reader.GetString(2),
                reader.GetString(3),
                reader.GetInt32(7),
                ConvFileType(reader.GetInt32(7)));
            // Only the first query (isAll false) sets directories aside; later queries add every
            // row to SaveData.
            if (NewSearchData.FileTypeID == 0 && isAll == false)
            {
                SaveDocumentData.Add(NewSearchData);
                continue;
            }
            SaveData.Add(NewSearchData);
        }
    }

    /// <summary>
    /// Returns the live list, which the worker may still be filling until ThreadFinish is set.
    /// </summary>
    IList<DSearchData> IDataSearch.GetSearchData()
    {
        return SaveData;
    }
    /// <summary>
    /// -1 and any unlisted ID share the same label; 0 gives the directory label that matches how
    /// InsertSave treats type 0.
    /// </summary>
    private string ConvFileType(int TypeID)
    {
        switch (TypeID)
        {
            case -1:
                return "其他";
            case 0:
                return "目录";
            case 1:
                return "影视";
            case 2:
                return "图片";
            case 3:
                return "音乐";
            default:
                return "其他";
        }
    }
}
