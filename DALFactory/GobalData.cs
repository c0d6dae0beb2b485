/*
 * Reads named entries from the application's appSettings configuration and caches each one in a
 * static field on first use, so every later call returns the cached value without reading the
 * configuration again. Each getter and its field work in pairs, and "" or -1 in a field means the
 * value is not loaded yet.
 */
using System;
using System.Configuration;

public static class GobalData
{
    public static string GetDefaultPage() {
        // The comparison is with "" rather than null, so a key missing from appSettings stores
        // null and then stays null. A configured empty string is read again on every call.
        if(DefaultPage == "") {
                DefaultPage = ConfigurationManager.AppSettings["DefaultPage"];
        }
        return DefaultPage;
    }

    public static string GetRegHostPage() {
        if (RegHostPage == "") {
            RegHostPage = ConfigurationManager.AppSettings["RegHostPage"];
        }
        return RegHostPage;
    }

    public static string GetResultPage() {
        if(ResultPage == "") {
            ResultPage = ConfigurationManager.AppSettings["ResultPage"];
        }
        return ResultPage;
    }

    public static string GetDataDALPath() {
        if (DataDALPath == "") {
            DataDALPath = ConfigurationManager.AppSettings["DataDAL"];
        }
        return DataDALPath;
    }

    public static string GetDataSearchPath() {
        if (DataSearchPath == "") {
            DataSearchPath = ConfigurationManager.AppSettings["DataSearch"];
        }
        return DataSearchPath;
    }

    public static string GetKeyWordsPath() {
        if (KeyWordsPath == "") {
            KeyWordsPath = ConfigurationManager.AppSettings["KeyWords"];
        }
        return KeyWordsPath;
    }

    public static string GetPageMaker() {
        if (PageMakerPath == "") {
            PageMakerPath = ConfigurationManager.AppSettings["PageMaker"];
        }
        return PageMakerPath;
    }

    public static string GetRegHostPath() {
        if (RegHostPath == "") {
            RegHostPath = ConfigurationManager.AppSettings["RegHost"];
        }
        return RegHostPath;
    }

    public static int GetMaxLine() {
        if (MaxLine == -1) {
            // A missing key gives 0, which is cached. A non-numeric value throws, leaving -1 so
            // the next call tries again. A configured value of -1 matches the sentinel and is read
            // again on every call.
            MaxLine = Convert.ToInt32(ConfigurationManager.AppSettings["MaxLine"]);
        }
        return MaxLine;
    }

    public static int GetPageLine() {
        if (PageLine == -1) {
            PageLine = Convert.ToInt32(ConfigurationManager.AppSettings["PageLine"]);
        }
        return PageLine;
    }

    public static string GetConnectionString() {
        if (ConnString == "") {
            ConnString = ConfigurationManager.AppSettings["ConnStr"];
        }
        return ConnString;
    }

    public static string GetPageArgusPath() {
        if (PageArgusPath == "") {
            PageArgusPath = ConfigurationManager.AppSettings["PageArgus"];
        }
        return PageArgusPath;
    }

    /// <summary>
    /// These sentinel initial values mark each entry as not yet read. They stay shared by all
    /// callers for the life of the AppDomain.
    /// </summary>
    static int MaxLine = -1;
    static int PageLine = -1;
    static string ConnString = "";
    static string DataDALPath = "";
    static string DataSearchPath = "";
    static string KeyWordsPath = "";
    static string PageArgusPath = "";
    static string PageMakerPath = "";
    static string RegHostPath = "";
    static string DefaultPage = "";
    static string ResultPage = "";
    static string RegHostPage = "";
}
