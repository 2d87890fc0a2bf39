// Stand-in for the ERP host's kernel classes and tables, not the host itself: only the members
// that src/ calls, working on the session's SQLite database (see schema.sql beside this file).
namespace Dynamics.AX.Application
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Microsoft.Data.Sqlite;
    using Microsoft.Dynamics.Ax.Xpp;

    public class Args : XppObjectBase
    {
    }

    public static class Global
    {
        public static void info(string _message)
        {
            ManagedSessionState.AddToInfolog("Info", _message);
        }

        public static void warning(string _message)
        {
            ManagedSessionState.AddToInfolog("Warning", _message);
        }

        public static int enum2int(Enum _value)
        {
            return Convert.ToInt32(_value, CultureInfo.InvariantCulture);
        }
    }

    public class Dictionary : XppObjectBase
    {
        // The license codes that the host declares in metadata, by name.
        internal static System.Collections.Generic.Dictionary<string, int> licenseCodes = new System.Collections.Generic.Dictionary<string, int>();

        public int Licensecodename2id(string _name)
        {
            int id;
            return licenseCodes.TryGetValue(_name, out id) ? id : 0;
        }
    }

    public class DictLicenseCode : XppObjectBase
    {
        private readonly int id;

        public DictLicenseCode(int _id)
        {
            id = _id;
        }

        public override XppObjectBase VerifyKernelClass()
        {
            return Dictionary.licenseCodes.ContainsValue(id) ? this : null;
        }
    }

    public class Connection : XppObjectBase
    {
        public Statement createStatement()
        {
            return new Statement();
        }
    }

    public class Statement : XppObjectBase
    {
        public ResultSet executeQueryWithParameters(string _sql, Map _values)
        {
            return new ResultSet(this.command(_sql, _values));
        }

        public int executeUpdateWithParameters(string _sql, Map _values)
        {
            return this.command(_sql, _values).ExecuteNonQuery();
        }

        // The statement runs only under the SqlStatementExecutePermission asserted for it.
        private SqliteCommand command(string _sql, Map _values)
        {
            SqlStatementExecutePermission permission = ManagedSessionState.asserted as SqlStatementExecutePermission;

            if (permission == null || permission.statement != _sql)
            {
                throw new System.Security.SecurityException("Request for the permission of type 'SqlStatementExecutePermission' failed.");
            }

            SqliteCommand command = ManagedSessionState.CreateCommand(_sql);

            foreach (KeyValuePair<string, object> value in _values.values)
            {
                command.Parameters.AddWithValue("@" + value.Key, value.Value);
            }

            return command;
        }
    }

    public class ResultSet : XppObjectBase
    {
        private readonly List<object[]> rows = new List<object[]>();
        private int current = -1;

        internal ResultSet(SqliteCommand _command)
        {
            using (SqliteDataReader reader = _command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
        }

        public bool next()
        {
            return ++current < rows.Count;
        }

        // Columns count from 1.
        public int getInt(int _column)
        {
            return Convert.ToInt32(rows[current][_column - 1], CultureInfo.InvariantCulture);
        }

        public string getString(int _column)
        {
            return Convert.ToString(rows[current][_column - 1], CultureInfo.InvariantCulture);
        }
    }

    public class Map : XppObjectBase
    {
        internal readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
    }

    public static class SqlParams
    {
        public static Map create()
        {
            return new Map();
        }
    }

    public static class Map_Extension
    {
        public static void add(Map _map, string _key, object _value)
        {
            _map.values.Add(_key, _value);
        }
    }

    public class CodeAccessPermission : XppObjectBase
    {
        /// <summary>
        /// A second assert silently replaces the first in this stub, and an assert stays in force
        /// until revertAssert, whatever method made it. The host raises an error on multiple
        /// asserts in one method and limits an assert to the method that made it.
        /// </summary>
        public void assert()
        {
            ManagedSessionState.asserted = this;
        }

        public static void revertAssert()
        {
            ManagedSessionState.asserted = null;
        }
    }

    public class SqlStatementExecutePermission : CodeAccessPermission
    {
        internal readonly string statement;

        public SqlStatementExecutePermission(string _statement)
        {
            statement = _statement;
        }
    }

    public static class CLRInterop
    {
        // The host keeps the exception for CLRInterop::getLastException, which src/ does not call.
        public static void setCLRException(Exception _exception)
        {
        }
    }

    public enum ConfigType
    {
        AccessCode = 0
    }

    // Table buffer of the kernel table SYSCONFIG.
    public class SysConfig
    {
        public const int __k_configType_ID = 0;
        public const int __k_id_ID = 1;
        public const int __k_value_ID = 2;
        internal static readonly string[] columns = { "CONFIGTYPE", "ID", "VALUE", "EXPIRATION", "USERCOUNT", "LICENSEVERSION", "CREATEDDATETIME", "CREATEDBY", "MODIFIEDDATETIME", "MODIFIEDBY" };

        public ConfigType configType;
        public int id;
        public string value;
        public string expiration;
        public int userCount;
        public int licenseVersion;
        public DateTime createdDateTime;
        public string createdBy;
        public DateTime modifiedDateTime;
        public string modifiedBy;

        internal object where;
        private ResultSet rows;

        public int __tablehandle()
        {
            return PredefinedFunctions.ClassName2Id("SysConfig");
        }

        public void Search(int _tableHandle)
        {
            where = null;
            rows = null;
        }

        // Runs the select on its first call, then fills the buffer with the next row.
        public bool NextRec()
        {
            if (rows == null)
            {
                SqliteCommand command = ManagedSessionState.CreateCommand("SELECT " + string.Join(", ", columns) + " FROM SYSCONFIG");

                if (where != null)
                {
                    command.CommandText += " WHERE " + PredefinedFunctions.WhereToSql(where, command);
                }

                rows = new ResultSet(command);
            }

            if (!rows.next())
            {
                return false;
            }

            configType = (ConfigType)rows.getInt(1);
            id = rows.getInt(2);
            value = rows.getString(3);
            expiration = rows.getString(4);
            userCount = rows.getInt(5);
            licenseVersion = rows.getInt(6);
            createdDateTime = utcDateTime(rows.getString(7));
            createdBy = rows.getString(8);
            modifiedDateTime = utcDateTime(rows.getString(9));
            modifiedBy = rows.getString(10);
            return true;
        }

        private static DateTime utcDateTime(string _value)
        {
            return DateTime.Parse(_value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }
    }

    public static class DateTimeUtil
    {
        // The user's preferred time zone is the machine's.
        public static TimeZoneInfo getUserPreferredTimeZone()
        {
            return TimeZoneInfo.Local;
        }

        public static DateTime applyTimeZoneOffset(DateTime _utcDateTime, TimeZoneInfo _timeZone)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(_utcDateTime, _timeZone);
        }

        public static string toStr(DateTime _dateTime)
        {
            return _dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    public enum Types
    {
        Integer
    }

    public class Set
    {
        private readonly SortedSet<object> elements = new SortedSet<object>();

        /// <summary>
        /// The element type is ignored in this stub, so any comparable object is accepted. The
        /// host's Set checks each element against the declared type.
        /// </summary>
        public Set(Types _type)
        {
        }

        public void add(object _element)
        {
            elements.Add(_element);
        }

        public bool empty()
        {
            return elements.Count == 0;
        }

        public SetEnumerator getEnumerator()
        {
            return new SetEnumerator(elements.GetEnumerator());
        }
    }

    public class SetEnumerator
    {
        private readonly IEnumerator<object> enumerator;

        internal SetEnumerator(IEnumerator<object> _enumerator)
        {
            enumerator = _enumerator;
        }

        public bool Movenext()
        {
            return enumerator.MoveNext();
        }

        public object Current()
        {
            return enumerator.Current;
        }
    }
}
