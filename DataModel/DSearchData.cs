namespace DataModel
{
    /// <summary>
    /// One found file with where it lives and how to reach it. All values are fixed at construction
    /// and only read afterwards, so a result row never changes after it is built.
    /// </summary>
    public class DSearchData
    {
        //文件名称
        private string fileName;

        //文件的绝对路径
        private string filePath;

        //IP地址
        private string serverIP;

        //端口
        private int serverPort;

        //文件大小
        private long fileSize;

        //访问此文件的用户名
        private string userName;

        //访问此文件的密码
        private string passWord;

        //文件类型ID
        private int fileTypeID;

        //文件类型描述
        private string fileType;

        /// <summary>
        /// constructor of the class
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="serverIP">IP地址</param>
        /// <param name="serverPort">端口</param>
        /// <param name="fileSize">文件大小</param>
        /// <param name="userName">用户名</param>
        /// <param name="passWord">密码</param>
        /// <param name="fileTypeID">文件类型ID</param>
        /// <param name="fileType">文件类型</param>
        public DSearchData(string fileName, string filePath, string serverIP, int serverPort,
            long fileSize, string userName, string passWord, int fileTypeID, string fileType)
        {
            // Each argument is stored as is, with no check for null, empty or negative values;
            // whatever the caller passes is what the getters return.
            this.fileName = fileName;
            this.filePath = filePath;
            this.serverIP = serverIP;
            this.serverPort = serverPort;
            this.fileSize = fileSize;
            // Each result carries its own login because files from different servers may need
            // different accounts; the pair is kept with the file so it can be reached again later.
            this.userName = userName;
            this.passWord = passWord;
            // Type is kept twice, as a numeric ID and as a text description, and nothing here
            // checks that the two agree.
            this.fileTypeID = fileTypeID;
            this.fileType = fileType;
        }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// 文件的绝对路径
        /// </summary>
        public string FilePath
        {
            get { return filePath; }
        }

        /// <summary>
        /// IP地址
        /// </summary>
        public string ServerIP
        {
            get { return serverIP; }
        }

        /// <summary>
        /// 服务器端口
        /// </summary>
        public int ServerPort
        {
            get { return serverPort; }
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileSize
        {
            get { return fileSize; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord
        {
            get { return passWord; }
        }

        /// <summary>
        /// 文件类型ID
        /// </summary>
        public int FileTypeID
        {
            get { return fileTypeID; }
        }

        /// <summary>
        /// 文件类型
        /// </summary>
        public string FileType
        {
            get { return fileType; }
        }
    }
}
