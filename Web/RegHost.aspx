<%@ Page Language="C#" %>
<script runat="server">
    string message = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod != "POST")
            return;
        int port;
        if (!int.TryParse(Request.Form["port"], out port))
            port = -1;
        PageBLL.BRegHost regHost = new PageBLL.BRegHost();
        regHost.FineError += delegate { message = "格式不正确，请检查地址、端口、用户名和密码。"; };
        regHost.Exist += delegate { message = "该主机已经登记过了。"; };
        regHost.Finish += delegate { message = "登记成功。"; };
        regHost.InsertToTemp(new DataModel.DRegHost(Request.Form["ip"] ?? "", port, Request.Form["user"] ?? "", Request.Form["pwd"] ?? ""));
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>登记FTP主机</title></head>
<body>
<form method="post" action="<%= GobalData.GetRegHostPage() %>">
    地址 <input type="text" name="ip" />
    端口 <input type="text" name="port" value="21" />
    用户名 <input type="text" name="user" value="Anonymous" />
    密码 <input type="text" name="pwd" value="Anonymous" />
    <input type="submit" value="登记" />
</form>
<p><%= HttpUtility.HtmlEncode(message) %></p>
<p><a href="<%= GobalData.GetDefaultPage() %>">返回搜索</a></p>
</body>
</html>
