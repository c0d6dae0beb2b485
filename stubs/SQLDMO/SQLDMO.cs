// Stands in for SQL-DMO, the COM library SQLDMO that Common.SQLServerDBOP uses; COM cannot be had here.
// Only the types and members SQLServerDBOP calls. The work is done over SQL Server's own protocols:
// the SQL Server Browser service (UDP 1434) to find servers, System.Data.SqlClient for the rest.
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SQLDMO
{
    public interface Application
    {
        NameList ListAvailableSQLServers();
        void Quit();
    }

    public class ApplicationClass : Application
    {
        const int BrowserPort = 1434;

        /// <summary>
        /// Asks the SQL Server Browser service on this machine (request byte 0x02) and lists the server
        /// of each answer, as name\instance for a named instance.
        /// </summary>
        public NameList ListAvailableSQLServers()
        {
            List<string> names = new List<string>();
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = 1000;
                udp.Send(new byte[] { 0x02 }, 1, new IPEndPoint(IPAddress.Loopback, BrowserPort));
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    while (true)
                    {
                        byte[] answer = udp.Receive(ref from);
                        if (answer.Length < 3 || answer[0] != 0x05)
                            continue;
                        int length = answer[1] | (answer[2] << 8);
                        string text = Encoding.ASCII.GetString(answer, 3, System.Math.Min(length, answer.Length - 3));
                        foreach (string instance in text.Split(new[] { ";;" }, System.StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] parts = instance.Split(';');
                            Dictionary<string, string> values = new Dictionary<string, string>();
                            for (int i = 0; i + 1 < parts.Length; i += 2)
                                values[parts[i]] = parts[i + 1];
                            string server, name;
                            if (!values.TryGetValue("ServerName", out server))
                                continue;
                            if (values.TryGetValue("InstanceName", out name) && name != "MSSQLSERVER")
                                server += "\\" + name;
                            if (!names.Contains(server))
                                names.Add(server);
                        }
                    }
                }
                catch (SocketException)
                {
                    // No further answer within the timeout.
                }
            }
            return new NameList(names);
        }

        /// <summary>
        /// This stub does nothing here, while SQL-DMO's Quit disconnects its objects and releases
        /// the Application object.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class NameList
    {
        private readonly List<string> names;

        public NameList(List<string> names)
        {
            this.names = names;
        }

        public int Count
        {
            get { return names.Count; }
        }

        /// <summary>
        /// Counted from 1, as in SQL-DMO.
        /// </summary>
        public string Item(int index)
        {
            return names[index - 1];
        }
    }

    public interface SQLServer
    {
        void Connect(string serverName, string login, string password);
        IEnumerable<Database> Databases { get; }
        void DisConnect();
    }

    public class SQLServerClass : SQLServer
    {
        private SqlConnection connection;

        public void Connect(string serverName, string login, string password)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = serverName;
            builder.UserID = login;
            builder.Password = password;
            connection = new SqlConnection(builder.ConnectionString);
            connection.Open();
        }

        /// <summary>
        /// The stub queries afresh on each read and returns a plain list, while SQL-DMO's Databases
        /// is a collection object with Count and Item.
        /// </summary>
        public IEnumerable<Database> Databases
        {
            get
            {
                List<Database> databases = new List<Database>();
                using (SqlCommand cmd = new SqlCommand("select name from sys.databases", connection))
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        databases.Add(new Database(reader.IsDBNull(0) ? null : reader.GetString(0)));
                }
                return databases;
            }
        }

        public void DisConnect()
        {
            if (connection != null)
                connection.Close();
        }
    }

    public class Database
    {
        public Database(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
