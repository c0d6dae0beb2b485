using System.Web;
using IDAL;
using DataModel;

public class PageArgus : IPageArgus
{
    /// <summary>
    /// Reads the query-string keys that PageMaker's links write. A missing or unreadable strlin
    /// becomes -1, which IsArgument refuses.
    /// </summary>
    DPageArgus IPageArgus.GetArgument(HttpContext context)
    {
        System.Collections.Specialized.NameValueCollection query = context.Request.QueryString;
        int startLine;
        if (!int.TryParse(query["strlin"], out startLine))
            startLine = -1;
        return new DPageArgus(query["ip"], query["type"], query["uid"], query["kw"], startLine);
    }

    /// <summary>
    /// type 0-4, ip "0" (all hosts) or an IPv4 address, strlin 0 or more, and a keyword.
    /// </summary>
    bool IPageArgus.IsArgument(DPageArgus pageArgus)
    {
        if (pageArgus == null || pageArgus.KeyWord == null || pageArgus.StartLine < 0)
            return false;
        if (pageArgus.FileType == null || pageArgus.FileType.Length != 1 || pageArgus.FileType[0] < '0' || pageArgus.FileType[0] > '4')
            return false;
        return pageArgus.IPAddress == "0" || IsIPv4(pageArgus.IPAddress);
    }

    private bool IsIPv4(string ip)
    {
        if (ip == null)
            return false;
        string[] parts = ip.Split('.');
        if (parts.Length != 4)
            return false;
        foreach (string part in parts)
        {
            int value;
            if (part.Length == 0 || part.Length > 3 || !int.TryParse(part, System.Globalization.NumberStyles.None, null, out value) || value > 255)
                return false;
        }
        return true;
    }
}
