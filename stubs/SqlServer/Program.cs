// Stand-in for SQL Server holding the ERP company database. It listens for TDS on 127.0.0.1 and runs
// each statement on an in-memory SQLite database loaded from the SQL scripts given on its command
// line: SqlServer <port> <script.sql>...
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServer <port> <script.sql>...");
                return 2;
            }

            var database = new Database(args.Skip(1));
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client, database).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
