/*
 * Two data-access classes over SQL Server tables. Each opens its own connection per call from the
 * connection string given at construction, and logs its writes through the shared Log. VoucherType
 * keeps one slip type per transaction id, writing it as an update followed by an insert when the
 * update touched no row. VoucherNumberMap adds rows linking a transaction to cheque or note ids
 * and reads the first match back for a type and detail. VoucherType works asynchronously, while
 * VoucherNumberMap blocks the calling thread.
 */
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace eLogoBanking.Common.ExternalTables
{
    /// <summary>
    /// ELOGOBANKING_VOUCHERTYPE: the slip type chosen on the summary screen for a bank transaction.
    /// </summary>
    public class VoucherType
    {
        private readonly string _connection;
        private readonly Log _log;

        public VoucherType(string connection, Log log)
        {
            _connection = connection;
            _log = log;
        }

        /// <summary>
        /// The stored type, or null when none is stored for the transaction.
        /// </summary>
        public async Task<int?> GetVoucherTypeAsync(string uniqueId)
        {
            using (var conn = new SqlConnection(_connection))
            using (var comm = new SqlCommand("SELECT VoucherType FROM ELOGOBANKING_VOUCHERTYPE WHERE UniqueId=@uniqueId", conn))
            {
                // ConfigureAwait(false) lets the continuation run off the caller's context, so it
                // does not need the UI thread to resume.
                await conn.OpenAsync().ConfigureAwait(false);
                // A null id is sent as an empty string, so the parameter always carries a value.
                comm.Parameters.AddWithValue("uniqueId", uniqueId ?? string.Empty);
                object r = await comm.ExecuteScalarAsync().ConfigureAwait(false);
                // ExecuteScalar gives null when no row matches and DBNull when the column is NULL;
                // both become null. Convert.ToInt32 accepts any numeric column type, such as
                // smallint.
                return r == null || r == System.DBNull.Value ? (int?)null : System.Convert.ToInt32(r);
            }
        }

        public async Task InsertTableAsync(string uniqueId, int voucherType)
        {
            using (var conn = new SqlConnection(_connection))
            {
                await conn.OpenAsync().ConfigureAwait(false);
                var update = new SqlCommand("UPDATE ELOGOBANKING_VOUCHERTYPE SET VoucherType=@voucherType WHERE UniqueId=@uniqueId", conn);
                update.Parameters.AddWithValue("uniqueId", uniqueId);
                update.Parameters.AddWithValue("voucherType", voucherType);
                // An update that matched no row means the id is new, so the same command, with its
                // two parameters, is reused for the insert. The first call for an id inserts;
                // later calls overwrite its type.
                if (await update.ExecuteNonQueryAsync().ConfigureAwait(false) == 0)
                {
                    update.CommandText = "INSERT INTO ELOGOBANKING_VOUCHERTYPE (UniqueId, VoucherType) VALUES (@uniqueId, @voucherType)";
                    await update.ExecuteNonQueryAsync().ConfigureAwait(false);
                }
            }
            // Written only after both statements succeed; an exception skips this log line.
            _log.Write("UniqueId:" + uniqueId + " VoucherType:" + voucherType);
        }
    }

    /// <summary>
    /// ELOGOBANKING_VOUCHERNUMBERMAP: the cheques and notes (ErpUniqueId) paid by a bank transaction
    /// (BankMWUniqueId).
    /// </summary>
    public class VoucherNumberMap
    {
        private readonly string _connection;
        private readonly Log _log;

        private VoucherNumberMap(string connection, Log log)
        {
            _connection = connection;
            _log = log;
        }

        /// <summary>
        /// Each call builds a new object; nothing is kept between calls.
        /// </summary>
        public static VoucherNumberMap Instance(string connection, Log log) => new VoucherNumberMap(connection, log);

        /// <summary>
        /// The first cheque or note mapped to the transaction for the type and detail, or an empty
        /// string.
        /// </summary>
        public string GetVoucherNumberMap(string uniqueId, int voucherType, int voucherTypeDetail)
        {
            using (var conn = new SqlConnection(_connection))
            using (var comm = new SqlCommand("SELECT ErpUniqueId FROM ELOGOBANKING_VOUCHERNUMBERMAP WHERE BankMWUniqueId=@uniqueId AND VoucherType=@voucherType AND VoucherTypeDetail=@voucherTypeDetail", conn))
            {
                conn.Open();
                comm.Parameters.AddWithValue("uniqueId", uniqueId ?? string.Empty);
                comm.Parameters.AddWithValue("voucherType", voucherType);
                comm.Parameters.AddWithValue("voucherTypeDetail", voucherTypeDetail);
                // ExecuteScalar reads the first column of the first row, so with several mapped
                // ids only one comes back, in no set order. No row gives null and a NULL column
                // gives DBNull, and both end as an empty string.
                return comm.ExecuteScalar()?.ToString() ?? string.Empty;
            }
        }

        public void InsertTable(VoucherNumberMapModel model)
        {
            using (var conn = new SqlConnection(_connection))
            using (var comm = new SqlCommand("INSERT INTO ELOGOBANKING_VOUCHERNUMBERMAP (BankMWUniqueId, ErpUniqueId, VoucherType, VoucherTypeDetail) VALUES (@bankMWUniqueId, @erpUniqueId, @voucherType, @voucherTypeDetail)", conn))
            {
                conn.Open();
                comm.Parameters.AddWithValue("bankMWUniqueId", model.BankMWUniqueId);
                comm.Parameters.AddWithValue("erpUniqueId", model.ErpUniqueId);
                comm.Parameters.AddWithValue("voucherType", model.VoucherType);
                comm.Parameters.AddWithValue("voucherTypeDetail", model.VoucherTypeDetail);
                // A plain insert: calling twice with the same model adds two rows, and the lookup
                // above then returns either one.
                comm.ExecuteNonQuery();
            }
            _log.Write("BankMWUniqueId:" + model.BankMWUniqueId + " ErpUniqueId:" + model.ErpUniqueId);
        }
    }

    public class VoucherNumberMapModel
    {
        public string BankMWUniqueId { get; set; }
        public string ErpUniqueId { get; set; }
        public int VoucherType { get; set; }
        public int VoucherTypeDetail { get; set; }
    }
}
