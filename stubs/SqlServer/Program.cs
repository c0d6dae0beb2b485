// Stands in for Microsoft SQL Server, which this machine lacks: a small TDS server on 127.0.0.1 that
// hands each statement on to SQLite, one SQLite file per database in the data folder, and answers
// the SQL Server Browser's request on UDP 1434.
//   dotnet SqlServer.dll --data DIR [--port 1433] [--login USER=PASSWORD] [--script DB=FILE]...
// Its one login is sa with password sa unless --login names another. Each --script runs a T-SQL
// script into database DB before the server listens, as sqlcmd would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string dataFolder = null;
            int port = 1433;
            string[] login = { "sa", "sa" };
            List<string[]> scripts = new List<string[]>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data": dataFolder = Path.GetFullPath(args[i + 1]); break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--login": login = args[i + 1].Split('=', 2); break;
                    case "--script": scripts.Add(args[i + 1].Split('=', 2)); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (dataFolder == null || args.Length % 2 != 0 || login.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServer --data DIR [--port N] [--login USER=PASSWORD] [--script DB=FILE]...");
                return 2;
            }
            Directory.CreateDirectory(dataFolder);
            foreach (string[] script in scripts)
            {
                try
                {
                    File.Open(Session.FileOf(dataFolder, script[0]), FileMode.OpenOrCreate).Dispose();
                    Session session = new Session(dataFolder, script[0]);
                    session.Execute(File.ReadAllText(script[1]), null, result => { });
                    session.Close();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(script[1] + ": " + e.Message);
                    return 1;
                }
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => Browser(port)) { IsBackground = true }.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", data in " + dataFolder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                TdsConnection connection = new TdsConnection(client.GetStream(), dataFolder, login[0], login[1]);
                new Thread(connection.Run) { IsBackground = true }.Start();
            }
        }

        /// <summary>The SQL Server Browser: to a request byte 0x02 or 0x03 it answers with this server.</summary>
        static void Browser(int port)
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1434)))
            {
                byte[] text = Encoding.ASCII.GetBytes("ServerName;" + IPAddress.Loopback + ";InstanceName;MSSQLSERVER;IsClustered;No;Version;11.0.2100.60;tcp;" + port + ";;");
                byte[] answer = new byte[text.Length + 3];
                answer[0] = 0x05;
                answer[1] = (byte)text.Length;
                answer[2] = (byte)(text.Length >> 8);
                Buffer.BlockCopy(text, 0, answer, 3, text.Length);
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] request = udp.Receive(ref from);
                    if (request.Length > 0 && (request[0] == 0x02 || request[0] == 0x03))
                        udp.Send(answer, answer.Length, from);
                }
            }
        }
    }
}
