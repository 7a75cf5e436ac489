// Stand-in for the ERP's COM object layer (NetOpenX50): Kernel, Sirket and the enums the plug-in
// names. There is no COM here; the objects do the ERP's part on the company database through
// SqlClient. The database server comes from the environment variable NETOPENX50_SERVER
// (default 127.0.0.1,14330).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.InteropServices;
using HarmonyLib;

namespace NetOpenX50
{
    public enum TVTTipi { vtMSSQL }

    public enum TDekOpr { doEkle, doSil }

    public enum TCekSenType { csMCEK = 0, csMSEN = 1, csBCEK = 2, csBSEN = 3, csCCEK, csOCEK, csCSNT, csOSNT }

    public enum TDekCSTip { csCek, csSenet }

    public enum TBankaHavaleEftTip { tbCariHvl = 0, tbBankaHvl = 1, tbVirman = 2 }

    /// <summary>
    /// Base of every stand-in object. Marshal.ReleaseComObject, which the plug-in calls on each
    /// object it got from the kernel, succeeds for these; null and every other object keep the
    /// runtime's behaviour.
    /// </summary>
    public abstract class ComObjectStandIn
    {
    }

    public class Kernel : ComObjectStandIn
    {
        static Kernel()
        {
            new Harmony("NetOpenX50.StandIn").Patch(
                typeof(Marshal).GetMethod(nameof(Marshal.ReleaseComObject)),
                prefix: new HarmonyMethod(typeof(Kernel).GetMethod(nameof(ReleaseStandIn), BindingFlags.NonPublic | BindingFlags.Static)));
        }

        private static bool ReleaseStandIn(object __0, ref int __result)
        {
            if (!(__0 is ComObjectStandIn))
                return true;
            __result = 0;
            return false;
        }

        public string HashCode { get; set; }

        public Sirket yeniSirketWithToken(TVTTipi vtTipi, string dbName, string dbUser, string dbPassword, string netsisUser,
            string netsisPassword, string token, int branch, bool ssoLogin)
        {
            if (string.IsNullOrEmpty(HashCode))
                throw new InvalidOperationException("Güvenilir anahtar verilmedi.");
            return new Sirket(dbName, dbUser, dbPassword, netsisUser, branch);
        }

        public NetRS yeniNetRS(Sirket sirket) => new NetRS(sirket);

        public Dekont yeniDekont(Sirket sirket) => new Dekont(sirket);

        public BankaHavaleEftVirman yeniBankaHavaleEftVirman(Sirket sirket, TBankaHavaleEftTip tip, int isBorc, string netHesKodu) =>
            new BankaHavaleEftVirmanStandIn(sirket, tip, isBorc, netHesKodu);

        public DekCekSen yeniCSDekont(Sirket sirket, TDekCSTip tip) => new DekCekSen(sirket, tip);

        public void FreeNetsisLibrary()
        {
        }
    }

    /// <summary>
    /// The company: a connection to its database, opened for the database, user and branch given.
    /// </summary>
    public class Sirket : ComObjectStandIn
    {
        private readonly string _connection;

        internal Sirket(string dbName, string dbUser, string dbPassword, string netsisUser, int branch)
        {
            string server = Environment.GetEnvironmentVariable("NETOPENX50_SERVER");
            _connection = new SqlConnectionStringBuilder
            {
                DataSource = string.IsNullOrEmpty(server) ? "127.0.0.1,14330" : server,
                InitialCatalog = dbName,
                UserID = dbUser,
                Password = dbPassword,
                Encrypt = false
            }.ConnectionString;
            using (var connection = new SqlConnection(_connection))
                connection.Open();
        }

        internal DataTable Query(string sql, params object[] nameValues)
        {
            var table = new DataTable();
            using (var connection = new SqlConnection(_connection))
            using (var command = Command(connection, sql, nameValues))
            using (var reader = command.ExecuteReader())
                table.Load(reader);
            return table;
        }

        internal int Execute(string sql, params object[] nameValues)
        {
            using (var connection = new SqlConnection(_connection))
            using (var command = Command(connection, sql, nameValues))
                return command.ExecuteNonQuery();
        }

        private static SqlCommand Command(SqlConnection connection, string sql, object[] nameValues)
        {
            connection.Open();
            var command = new SqlCommand(sql, connection);
            for (int i = 0; i < nameValues.Length; i += 2)
                command.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
            return command;
        }

        /// <summary>
        /// A new integration key, the link between a document and its bank line.
        /// </summary>
        internal static string NewIntegrationKey() => Guid.NewGuid().ToString("N").Substring(0, 24).ToUpperInvariant();
    }

    /// <summary>
    /// Free SQL on the company: Ac reads rows, Calistir runs a statement.
    /// </summary>
    public class NetRS : ComObjectStandIn
    {
        private readonly Sirket _sirket;
        private DataTable _rows = new DataTable();
        private int _position;

        internal NetRS(Sirket sirket) => _sirket = sirket;

        public void Ac(string sql)
        {
            _rows = _sirket.Query(sql);
            _position = 0;
        }

        public void Calistir(string sql) => _sirket.Execute(sql);

        public bool EOF => _position >= _rows.Rows.Count;

        public void SonrakiK() => _position++;

        public NetRSField FieldByName(string name) => new NetRSField(_rows.Rows[_position][name]);
    }

    public class NetRSField : ComObjectStandIn
    {
        private readonly object _value;

        internal NetRSField(object value) => _value = value;

        public int AsInteger => _value == DBNull.Value ? 0 : Convert.ToInt32(_value);

        public string AsString => _value == DBNull.Value ? string.Empty : Convert.ToString(_value);
    }
}
