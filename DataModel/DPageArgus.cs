namespace DataModel
{
    /// <summary>
    /// 搜索时的参数
    /// </summary>
    public class DPageArgus
    {
        /// <summary>
        /// 要搜索的服务器的IP地址
        /// </summary>
        private string ipAddress;

        /// <summary>
        /// 要搜索的文件类型
        /// </summary>
        private string fileType;

        /// <summary>
        /// 可选择是否按用户来过滤
        /// </summary>
        private string userID;

        /// <summary>
        /// 可选择是否按关键词来过滤
        /// </summary>
        private string keyWord;

        /// <summary>
        /// 起始行数
        /// </summary>
        private int startLine;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="fileType">文件类型</param>
        /// <param name="userID">用户ID</param>
        /// <param name="keyWord">搜索的关键字</param>
        /// <param name="startLine">搜索开始位置</param>
        public DPageArgus(string ipAddress, string fileType, string userID, string keyWord, int startLine)
        {
            // Options for one page of a search. Filters and start position are fixed per instance,
            // so the next page needs a new object with a larger start line.
            this.ipAddress = ipAddress;
            this.fileType = fileType;
            this.userID = userID;
            this.keyWord = keyWord;
            // Start line is the offset of the first row of the page; nothing here checks that it
            // is non-negative.
            this.startLine = startLine;
        }

        /// <summary>
        /// IP Address,read only
        /// </summary>
        public string IPAddress
        {
            get { return ipAddress; }
        }

        /// <summary>
        /// file type,read only
        /// </summary>
        public string FileType
        {
            get { return fileType; }
        }

        /// <summary>
        /// user ID,read only
        /// </summary>
        public string UserID
        {
            get { return userID; }
        }

        /// <summary>
        /// key word,read only
        /// </summary>
        public string KeyWord
        {
            get { return keyWord; }
        }

        /// <summary>
        /// start line,read only
        /// </summary>
        public int StartLine
        {
            get { return startLine; }
           
        }
    }
}
