/*
 * Builds the HTML for one page of search results and the pager below it. GetPageBodyHTML renders a
 * slice of the result list starting at the page's start line, highlighting keyword matches in
 * names and paths. GetFootHTML stores the page arguments and computes the current and total page,
 * then picks the window of page numbers; the createFootHTML overloads read that stored state, so
 * the footer methods only work after GetFootHTML has set it. Each pager link points back to
 * Result.aspx with the type, keyword, start line, IP and user ID.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Net;
using IDAL;
using DataModel;

public class PageMaker:IPageMaker
{
    #region HTML Fun
    /// <summary>
    /// 采用回调函数方式获得结果HTML
    /// </summary>
    string IPageMaker.GetPageBodyHTML(List<string> keyWord, List<DSearchData> searchData, DPageArgus pageArgus)
    {
        // A case-insensitive alternation of the escaped keywords, used only for highlighting.
        Regex regReplace = new Regex(GetRegexStr(keyWord), RegexOptions.IgnoreCase);
        string strRet = "";

        //获得结果
        int start = pageArgus.StartLine;
        int end;
        // With 25 results, start 20 and 10 per page, 25 - 20 = 5 is not above 10, so rows 20 to 24
        // are rendered; a start past the end renders nothing.
        if (searchData.Count - start > PageMaxLineCount)
            end = start + PageMaxLineCount;
        else
            end = searchData.Count;

        for (int i = start; i < end; i++)
            strRet = strRet + GetBodyPartModel(searchData[i], regReplace);


        return strRet;
    }

    string IPageMaker.GetFootHTML(int totalLine, DPageArgus pageArgus)
    {
        string foot = "";
        savePageArgus = pageArgus;
        CurrentPage = savePageArgus.StartLine / PageMaxLineCount + 1;

        //计算总共有几页;
        TotalPage = totalLine / PageMaxLineCount;
        // Rounds up: 95 lines at 10 per page gives 9, then 10 pages.
        if (totalLine % PageMaxLineCount != 0)
            TotalPage++;

        //设置StartPage和EndPage
        setStartAndEndFoot();

        //创建HTML

        foot = createFootHTML();

        if (CurrentPage != 1)
            foot = createFootHTML("上一页", (CurrentPage - 2) * PageMaxLineCount) + foot;

        if ((CurrentPage != TotalPage) && TotalPage != 0)
            foot = foot + createFootHTML("下一页", CurrentPage * PageMaxLineCount);

        // Final order is first-page link, previous, numbers, next; the first-page link only
        // appears from page 6 on.
        if (CurrentPage >= 6)
            foot = createFootHTML("首页", 0) + foot;

        return "<br clear=all>" + foot + "<br>";
    }
    #endregion
    #region HTML Fun
    /// <summary>
    /// 设置Foot的起始页码
    /// </summary>
    private void setStartAndEndFoot()
    {
        // Past page 4 a window of ten pages is shown: page 7 of 20 gives 3 to 12, page 18 of 20
        // gives 11 to 20, and fewer than 10 pages shows them all.
        if (CurrentPage > 4)
        {
            if (TotalPage < 10)
            {
                StartPage = 1;
                EndPage = TotalPage;
            }
            else
            {
                if (CurrentPage + 5 > TotalPage)
                {
                    StartPage = TotalPage - 9;
                    EndPage = TotalPage;
                }
                else
                {
                    if (CurrentPage == 4)
                    {
                        StartPage = 1;
                        EndPage = 10;
                    }
                    else
                    {
                        StartPage = CurrentPage - 4;
                        EndPage = CurrentPage + 5;
                    }
                }
            }
        }
        else
        {
            // On pages 1 to 4 the window is the first five pages, or all of them if there are
            // fewer.
            if (TotalPage < 5)
            {
                StartPage = 1;
                EndPage = TotalPage;
            }
            else
            {
                StartPage = 1;
                EndPage = 5;
            }
        }
    }
    //创建一行Foot
    private string createFootHTML()
    {
        // The current page is plain text; every other number links to its first line, (i - 1)
        // times the page size.
        string HTMLstr = "";
        for (int i = StartPage; i <= EndPage; i++)
            if (CurrentPage == i)
                HTMLstr = HTMLstr + i + "&nbsp;";
            else
                HTMLstr = HTMLstr + createFootHTML(Convert.ToString(i), (i - 1) * PageMaxLineCount);
        return HTMLstr;
    }

    private string createFootHTML(string FootNumber, int StartLine)
    {
        // The keyword goes through KwChangeUnicode; the other values are percent-encoded and then
        // HTML-encoded.
        return "<a href=\"Result.aspx?type=" + EncodeQueryValue(savePageArgus.FileType)
            + "&kw=" + KwChangeUnicode(savePageArgus.KeyWord)
            + "&strlin=" + StartLine
            + "&ip=" + EncodeQueryValue(savePageArgus.IPAddress)
            + "&uid=" + EncodeQueryValue(savePageArgus.UserID)
            + "\">["
            + FootNumber
            + "]</a>&nbsp;";
    }

    private string EncodeQueryValue(object value)
    {
        return WebUtility.HtmlEncode(Uri.EscapeDataString(Convert.ToString(value) ?? ""));
    }

    #endregion

    #region HTML Body Fun
    /// <summary>
    /// ASCII letters pass through; other characters from 1 to 254 become %XX and the rest %uXXXX,
    /// e.g. "a 1" gives "a%20%31" and U+4E2D gives "%u4E2D".
    /// </summary>
    private string KwChangeUnicode(string KeyWord)
    {
        char[] ChChar = KeyWord.ToCharArray();
        string retString = "";
        foreach (char keyChar in ChChar)
        {
            if ((keyChar >= 'a' && keyChar <= 'z') || (keyChar >= 'A' && keyChar <= 'Z'))
            {
                retString += keyChar;
            }
            else
            {
                if (Convert.ToInt32(keyChar) > 0 && Convert.ToInt32(keyChar) < 255)
                    retString = retString + "%" + Convert.ToInt32(keyChar).ToString("X2");
                else
                    retString = retString + "%u" + Convert.ToInt32(keyChar).ToString("X4");
            }
        }
        return retString;
    }

    /// <summary>
    /// Escapes regex metacharacters in each keyword and joins them with |, e.g. c++ and a.b give
    /// c\+\+|a\.b; null entries count as empty strings.
    /// </summary>
    private string GetRegexStr(List<string> Keyword)
    {
        if (Keyword == null)
            return "";
        if (Keyword.Count == 0)
            return "";
        Regex reg = new Regex("(\\$|\\(|\\)|\\*|\\+|\\.|\\[|\\?|\\\\|\\^|\\{|\\|)");
        string regexstr = reg.Replace(Keyword[0] ?? "", new MatchEvaluator(ReplaceRegCode));
        for (int i = 1; i < Keyword.Count; i++)
        {
            regexstr = regexstr + "|" + reg.Replace(Keyword[i] ?? "", new MatchEvaluator(ReplaceRegCode));
        }

        return regexstr;
    }
    private string ReplaceRegCode(System.Text.RegularExpressions.Match Reg)
    {
        return "\\" + Reg.Value.Trim();
    }

    private string ReplaceTo(Match ToColor)
    {
        return "<span class=\"colors\">" + WebUtility.HtmlEncode(ToColor.Value) + "</span>";
    }

    /// <summary>
    /// HTML-encodes the text between matches and wraps each match in a colored span, so a&lt;b with
    /// keyword b gives a&amp;lt; followed by the highlighted b; null text counts as empty.
    /// </summary>
    private string HighlightHtml(string text, Regex replaceReg)
    {
        text = text ?? "";
        string result = "";
        int last = 0;
        foreach (Match m in replaceReg.Matches(text))
        {
            result = result + WebUtility.HtmlEncode(text.Substring(last, m.Index - last)) + ReplaceTo(m);
            last = m.Index + m.Length;
        }
        return result + WebUtility.HtmlEncode(text.Substring(last));
    }

    /// <summary>
    /// The FTP link embeds user name, password, IP and port ahead of the file path and name; the
    /// name and path are highlighted, and the other fields are HTML-encoded.
    /// </summary>
    private string GetBodyPartModel(DSearchData ModelData, Regex replaceReg)
    {
        string FtpURL = "ftp://"
            + ModelData.UserName
            + ":"
            + ModelData.PassWord
            + "@"
            + ModelData.ServerIP
            + ":"
            + ModelData.ServerPort;
        string returnString = "<table class=\"tabwid\">     "
            + "<tr>        <td class=\"miantd\"><a href=\"" 
            + WebUtility.HtmlEncode(FtpURL + ModelData.FilePath 
            + ModelData.FileName) 
            + "\" target=\"_blank\" >" 
            + HighlightHtml(ModelData.FileName, replaceReg) 
            + "</a></td>"             
            + "</tr><tr><td class=\"typetd\"><span>类型：" 
            + WebUtility.HtmlEncode(Convert.ToString(ModelData.FileType)) 
            + "</span>|<span>文件大小：" 
            + WebUtility.HtmlEncode(Convert.ToString(ModelData.FileSize)) 
            + "</span></td>"            
            + "</tr>"
            + "<tr><td class=\"linktd\"><a href=\""
            + WebUtility.HtmlEncode(FtpURL)      
            + "\"  target=\"_blank\">" 
            + WebUtility.HtmlEncode(Convert.ToString(ModelData.ServerIP)) 
            + "</a></td>"            
            + "</tr><tr><td class =\"distd\">"
            + HighlightHtml(ModelData.FilePath, replaceReg) 
            + "</td></td></table></br>";

        return returnString;
    }
    #endregion
    #region 变量

    /// <summary>
    /// Set by GetFootHTML and read by the footer helpers.
    /// </summary>
    int CurrentPage, StartPage, EndPage;
    int TotalPage;
    int PageMaxLineCount = GobalData.GetPageLine();
    DPageArgus savePageArgus = null;
    #endregion
}
