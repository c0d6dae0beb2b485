namespace DataModel
{
    /// <summary>
    /// Registered server with its login. Every field is set only by a constructor and exposed
    /// read-only, so changing a host means building a new instance.
    /// </summary>
    public class DRegHost
    {
        //IP地址
        private string ipAddress;
        //端口
        private int port;
        //用户名
        private string userName;
        //密码
        private string passWord;
        /// <summary>
        /// Default constructor
        /// </summary>
        public DRegHost()
        {
            // With no login given, the host falls back to anonymous access on port 21, the
            // standard FTP control port; the address stays empty until the other constructor is
            // used.
            userName = "Anonymous";//匿名登陆
            passWord = "Anonymous";//匿名密码
            port = 21;//默认为21端口
            ipAddress="";
        }

        /// <summary>
        /// overloaded constructor
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口</param>
        /// <param name="userName">用户名</param>
        /// <param name="passWord">密码</param>
        public DRegHost(string ipAddress, int port, string userName, string passWord)
        {
            // No check is made here: null strings or an out-of-range port are stored as given.
            this.ipAddress = ipAddress;
            this.port = port;
            this.userName = userName;
            this.passWord = passWord;
        }

        /// <summary>
        /// ip地址,不可修改
        /// </summary>
        public string IPAddress
        {
            get { return ipAddress; }
        }

        /// <summary>
        /// 端口,不可修改
        /// </summary>
        public int Port
        {
            get { return port; }
        }

        /// <summary>
        /// 用户名,不可修改
        /// </summary>
        public string UserName
        {
            get { return userName; }
        }

        /// <summary>
        /// 密码,不可修改
        /// </summary>
        public string PassWord
        {
            get { return passWord; }
        }

    }
}
