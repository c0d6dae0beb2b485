<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="DataModel" %>
<script runat="server">
    string message = "", body = "", foot = "";
    List<string> words;

    protected void Page_Load(object sender, EventArgs e)
    {
        PageBLL.BResult result = new PageBLL.BResult();
        result.ArgsError += delegate { Response.Redirect(GobalData.GetDefaultPage()); };
        result.KeyWordErrorOrNull += delegate { message = "请输入关键词。"; };
        result.SearchNoData += delegate { message = "没有找到相关的文件。"; };
        result.KeyWordFinished += delegate(List<string> keyWords, DPageArgus args) { words = keyWords; };
        DPageArgus pageArgus = result.GetArgument(Context);
        if (pageArgus == null)
            return;
        List<DSearchData> data = result.GetSearchData(pageArgus);
        System.Threading.Thread running = result.GetRunningThread();
        if (running != null)
            running.Join();
        if (data.Count > 0)
        {
            body = result.GetBodyHtml(data, words, pageArgus);
            foot = result.GetFootHTML(data.Count, pageArgus);
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>FTP 搜索结果</title><style>.colors { color: #c00; font-weight: bold; }</style></head>
<body>
<p><a href="<%= GobalData.GetDefaultPage() %>">返回搜索</a></p>
<p><%= HttpUtility.HtmlEncode(message) %></p>
<%= body %>
<%= foot %>
</body>
</html>
