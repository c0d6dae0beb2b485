<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>FTP 搜索</title></head>
<body>
<form method="get" action="<%= GobalData.GetResultPage() %>">
    <input type="text" name="kw" />
    <select name="type">
        <option value="4">全部</option><option value="0">目录</option><option value="1">影视</option><option value="2">图片</option><option value="3">音乐</option>
    </select>
    <select name="ip">
        <option value="0">全部主机</option>
<% foreach (DataRow row in new PageBLL.BDeepSearch().GetFromDB().Rows) { %>        <option><%= HttpUtility.HtmlEncode(row[0]) %></option>
<% } %>    </select>
    <input type="hidden" name="strlin" value="0" />
    <input type="submit" value="搜索" />
</form>
<p><a href="<%= GobalData.GetRegHostPage() %>">登记FTP主机</a></p>
</body>
</html>
