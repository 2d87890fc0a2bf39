// Stand-in for the ERP host's X++ runtime, not the host itself: only the members that src/ calls.
// One session (ManagedSessionState) holds the SQLite connection, the transaction level, the
// infolog and its prefixes, the try-block level and the session statics.
namespace Microsoft.Dynamics.Ax.Xpp
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using global::Dynamics.AX.Application;
    using Microsoft.Data.Sqlite;

    public class XppObjectBase
    {
        public virtual int handle()
        {
            return 0;
        }

        // A kernel class that the host can't give answers null.
        public virtual XppObjectBase VerifyKernelClass()
        {
            return this;
        }
    }

    public delegate void XppPrePostDelegate(XppPrePostArgs _args);

    public enum XppEventHandlerCalledWhen
    {
        Pre,
        Post
    }

    public class XppPrePostArgs
    {
        private readonly Dictionary<string, object> args = new Dictionary<string, object>();
        private XppEventHandlerCalledWhen calledWhen;

        /// <summary>
        /// The caller is ignored in this stub. The host's XppPrePostArgs keeps it and gives it to
        /// event handlers through getThis.
        /// </summary>
        public XppPrePostArgs(object _caller)
        {
        }

        public void addArg(string _name, object _value)
        {
            args.Add(_name, _value);
        }

        public object getArg(string _name)
        {
            return args[_name];
        }

        public void setArg(string _name, object _value)
        {
            args[_name] = _value;
        }

        public void setCalledWhen(XppEventHandlerCalledWhen _calledWhen)
        {
            calledWhen = _calledWhen;
        }
    }

    public static class ExtensionClassDebugSupport
    {
        // Only the debugger shows extensions; the stand-in has none.
        public static object GetExtensionsOnObject(Type _type, object _instance)
        {
            return Array.Empty<object>();
        }
    }

    public static class ReflectionCallHelper
    {
        public static void InitializeXppType(string _className)
        {
        }
    }

    public class valueNode
    {
        internal readonly object value;

        public valueNode(object _value)
        {
            value = _value;
        }
    }

    public static class CastHelper
    {
        public static bool ToBoolean(object _value)
        {
            return _value != null && (bool)_value;
        }

        public static int ObjectToInt(object _value)
        {
            return Convert.ToInt32(_value, CultureInfo.InvariantCulture);
        }
    }

    public static class TrueFalseHelper
    {
        public static bool TrueFalse(XppObjectBase _object)
        {
            return _object != null;
        }
    }

    public static class XppSessionStaticVariableHelper
    {
        public static (long, long) GetKey(long _typeHandle, long _index)
        {
            return (_typeHandle, _index);
        }

        public static object GetObjectInSession((long, long) _key)
        {
            object value;
            return ManagedSessionState.statics.TryGetValue(_key, out value) ? value : null;
        }

        public static void SetObjectInSession((long, long) _key, object _value)
        {
            ManagedSessionState.statics[_key] = _value;
        }
    }

    public static class ManagedSessionState
    {
        internal static SqliteConnection connection;
        internal static SqliteTransaction transaction;
        internal static int ttsLevel;
        internal static int tryLevel;
        internal static int retryCount;
        internal static CodeAccessPermission asserted;
        internal static readonly List<string> prefixes = new List<string>();
        internal static readonly List<string> infolog = new List<string>();
        internal static readonly Dictionary<(long, long), object> statics = new Dictionary<(long, long), object>();

        // Starts a new session on an existing database file.
        internal static void Open(string _databaseFile)
        {
            transaction = null;
            ttsLevel = tryLevel = retryCount = 0;
            asserted = null;
            prefixes.Clear();
            infolog.Clear();
            statics.Clear();
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = _databaseFile, Mode = SqliteOpenMode.ReadWrite }.ToString());
            connection.Open();
        }

        internal static SqliteCommand CreateCommand(string _sql)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = _sql;
            command.Transaction = transaction;
            return command;
        }

        internal static void AddToInfolog(string _level, string _message)
        {
            infolog.Add(_level + ": " + string.Join("\t", new List<string>(prefixes) { _message }));
        }

        internal static void TrimPrefixes(int _depth)
        {
            prefixes.RemoveRange(_depth, prefixes.Count - _depth);
        }

        public static bool EnterPublisherScope(string _scope, int _line, string _publisher)
        {
            return true;
        }

        public static void LeavePublisherScope(string _scope, int _line, string _publisher)
        {
        }
    }

    public sealed class SetPrefixGuard : IDisposable
    {
        private readonly int depth = ManagedSessionState.prefixes.Count;

        public static SetPrefixGuard CreateSetPrefixGuard()
        {
            return new SetPrefixGuard();
        }

        public void PushPrefix(string _prefix)
        {
            ManagedSessionState.prefixes.Add(_prefix);
        }

        public void Dispose()
        {
            ManagedSessionState.TrimPrefixes(depth);
        }
    }

    public static class PredefinedFunctions
    {
        private static readonly Dictionary<string, int> classIds = new Dictionary<string, int>();
        private static readonly Dictionary<int, string> binaryOperators = new Dictionary<int, string> { { 13, "AND" }, { 18, "=" }, { 19, "<>" } };

        public static int ClassName2Id(string _className)
        {
            int id;
            if (!classIds.TryGetValue(_className, out id))
            {
                id = classIds.Count + 1;
                classIds.Add(_className, id);
            }

            return id;
        }

        public static string strfmt(string _format, object[] _args)
        {
            // Arguments are turned into text with the invariant culture in this stub. The host's
            // strfmt formats numbers and dates by the user's regional settings.
            return Regex.Replace(_format, "%([1-9])", match => Convert.ToString(_args[match.Groups[1].Value[0] - '1'], CultureInfo.InvariantCulture));
        }

        public static string GetNullString()
        {
            return string.Empty;
        }

        public static int SwapOutRetryCount()
        {
            int retryCount = ManagedSessionState.retryCount;
            ManagedSessionState.retryCount = 0;
            return retryCount;
        }

        public static void ReplaceRetryCount(int _retryCount)
        {
            ManagedSessionState.retryCount = _retryCount;
        }

        // Saves the infolog's prefix depth for delprefix and answers the enclosing try level.
        public static int TryStart(ref IntPtr _prefixHandle)
        {
            _prefixHandle = new IntPtr(ManagedSessionState.prefixes.Count);
            return ManagedSessionState.tryLevel;
        }

        public static int TryBlockLevelCount()
        {
            return ManagedSessionState.tryLevel;
        }

        public static void EnterTryBlock()
        {
            ManagedSessionState.tryLevel++;
        }

        public static void SetTryBlockLevelCount(int _tryLevel)
        {
            ManagedSessionState.tryLevel = _tryLevel;
        }

        public static void delprefix(IntPtr _prefixHandle)
        {
            ManagedSessionState.TrimPrefixes(_prefixHandle.ToInt32());
        }

        public static void ttsbegin()
        {
            if (ManagedSessionState.ttsLevel++ == 0)
            {
                ManagedSessionState.transaction = ManagedSessionState.connection.BeginTransaction();
            }
        }

        public static void ttscommit()
        {
            // A ttscommit with no open ttsbegin takes the level below zero without error in this
            // stub. The host instead reports unbalanced ttsbegin/ttscommit calls.
            if (--ManagedSessionState.ttsLevel == 0)
            {
                ManagedSessionState.transaction.Commit();
                ManagedSessionState.transaction = null;
            }
        }

        public static void ttsabort()
        {
            if (ManagedSessionState.transaction != null)
            {
                ManagedSessionState.transaction.Rollback();
                ManagedSessionState.transaction = null;
            }

            ManagedSessionState.ttsLevel = 0;
        }

        // A where tree is a column name, a valueNode or { left, operator, right }.
        public static void Where(object _node, SysConfig _buffer)
        {
            _buffer.where = _node;
        }

        public static object newBinNode(object _left, object _right, int _operator)
        {
            return new object[] { _left, binaryOperators[_operator], _right };
        }

        public static object newFieldExpr(SysConfig _buffer, int _fieldId)
        {
            return SysConfig.columns[_fieldId];
        }

        internal static string WhereToSql(object _node, SqliteCommand _command)
        {
            object[] binNode = _node as object[];
            valueNode value = _node as valueNode;

            if (binNode != null)
            {
                return "(" + WhereToSql(binNode[0], _command) + " " + binNode[1] + " " + WhereToSql(binNode[2], _command) + ")";
            }

            if (value != null)
            {
                string name = "@p" + _command.Parameters.Count;
                _command.Parameters.AddWithValue(name, value.value);
                return name;
            }

            return (string)_node;
        }
    }
}

namespace Microsoft.Dynamics.AX.XppExecutionTraces
{
    // The host's execution traces; the stand-in writes none.
    public static class Microsoft_Dynamics_AX_XppExecutionTraces
    {
        public static void WriteEventXppMethodEnter(string _source, string _method, uint _line)
        {
        }

        public static void WriteEventXppMethodExit(string _source, string _method, uint _line)
        {
        }
    }
}
