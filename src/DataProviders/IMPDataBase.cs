using System.Collections;
using System.Data;

namespace QuaneRen.MP2003.DataProviders
{
    /// <summary>
    /// A database the program reads and writes by table ("directory"). Filters, sort orders and
    /// ModifyDir values are SQL fragments given by the caller.
    /// </summary>
    public interface IMPDataBase
    {
        /// <summary>
        /// Opens the base the table of connection parameters (DBConst keys) names; null opens the
        /// local base of the settings file. Throws MPDbException when it cannot.
        /// </summary>
        void Open(Hashtable dbParam);
        void Open(Hashtable dbParam, bool isReadOnly, bool isExclusive);
        void Close();
        bool IsOpened();

        /// <summary>The engine's name, as the settings dialog shows it.</summary>
        string GetRDMSName();

        /// <summary>
        /// The rows of a table as a DataTable of that name, with the table's primary key.
        /// </summary>
        DataTable GetDir(string table);
        DataTable GetDir(string table, string filter, string sort, string fields, bool distinct);

        /// <summary>
        /// Writes every row of the table: deleted rows are deleted, the others inserted or updated
        /// by key, whatever their state.
        /// </summary>
        void UpdateDir(DataTable table);

        /// <summary>
        /// Empties a table: deletes its rows, or with deletePhysically false marks them deleted
        /// (DelFlag = 1).
        /// </summary>
        void ClearDir(string table, bool deletePhysically);
        void ClearDir(string table, string filter);

        /// <summary>
        /// Sets the columns of the table's rows that match the filter (all rows for an empty one)
        /// to the SQL values of the hashtable (column name to SQL literal).
        /// </summary>
        void ModifyDir(string table, Hashtable fieldValues, string filter);

        void BeginTransaction();
        void BeginTransaction(IsolationLevel isolationLevel);
        void EndTransaction(bool commit);
        bool InTransaction();
    }

    public interface IMPDbCommandExecuter
    {
        /// <summary>The first value of the query's result; DBNull for NULL.</summary>
        object GetScalar(string sql);
    }
}
