/*
 * Tests drive the stub host's Program.Main end to end. Run builds a SQLite file from schema.sql
 * plus each test's INSERT rows and passes it with --db. It captures what Main prints by swapping
 * Console.Out, then reads back the SYSCONFIG rows that are left. Row writes a SYSCONFIG row whose
 * fields other than type, id, value and creator are fixed. Found builds the infolog line expected
 * for such a row. The cases cover an id taken from metadata, an id taken from the kernel table,
 * the orphan sweep, an unreadable kernel table, and chain-of-command wrapping of main.
 */
namespace Dynamics.AX.Application.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.Data.Sqlite;
    using Xunit;

    // Each test runs the script from the start on a new database made from stubs/schema.sql.
    public class RemoveLACLicenseCodeTests
    {
        /// <summary>
        /// AddToInfolog joins the pushed prefixes and the message with tabs. So every expected line
        /// is the level, a colon, this prefix and a tab, then the message.
        /// </summary>
        private const string Info = "Info: Running custom script: LACCustomScript_RemoveLACLicenseCode\t";
        private const string NotInMetadata = Info + "License code \"LACLicenseCode\" does not exist in metadata (removed in LAC 7.4.0).";
        private const string NotKnown = Info + "License code \"LACLicenseCode\" is not known in this environment. Checking for fully orphaned access code records instead.";
        private const string Restart = Info + "Restart the AOS (or wait for the next recycle) for License configuration to reflect the change.";
        private const string NothingToDo = Info + "No access code record has been deleted. Nothing to do.";

        private static (int exitCode, string[] infolog, string[] rowsLeft) Run(string _sql, params string[] _args)
        {
            // A GUID name keeps each test's database apart from every other run.
            string databaseFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            StringWriter output = new StringWriter();
            TextWriter standardOutput = Console.Out;

            // Pooling=False makes Dispose really close the file. Without it, a pooled connection
            // could keep the file open and File.Delete in the finally block could fail.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + databaseFile + ";Pooling=False"))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                // The schema and the test rows run as one batch; Microsoft.Data.Sqlite executes
                // every statement in the command text. schema.sql is read from the working
                // directory.
                command.CommandText = File.ReadAllText("schema.sql") + _sql;
                command.ExecuteNonQuery();
            }

            // Program.Main prints the infolog with Console.WriteLine, so the output has to be
            // redirected before the call. It is restored in finally, even when Main or the
            // read-back throws.
            Console.SetOut(output);

            try
            {
                // Extra arguments must come in name/value pairs. With an odd count Main prints its
                // usage line and returns 2 without running the script.
                int exitCode = Program.Main(new[] { "--db", databaseFile }.Concat(_args).ToArray());

                using (SqliteConnection connection = new SqliteConnection("Data Source=" + databaseFile + ";Pooling=False"))
                {
                    connection.Open();
                    SqliteCommand command = connection.CreateCommand();
                    // Rows come back in insertion order as "type id value". An empty value
                    // therefore shows as a trailing space, as in "0 21 ".
                    command.CommandText = "SELECT CONFIGTYPE || ' ' || ID || ' ' || VALUE FROM SYSCONFIG ORDER BY ROWID";
                    List<string> rows = new List<string>();

                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            rows.Add(reader.GetString(0));
                        }
                    }

                    // Splitting on Environment.NewLine matches what Console.WriteLine wrote.
                    // RemoveEmptyEntries drops the empty piece after the last line.
                    return (exitCode, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries), rows.ToArray());
                }
            }
            finally
            {
                Console.SetOut(standardOutput);
                File.Delete(databaseFile);
            }
        }

        private static string Row(int _configType, int _id, string _value, string _createdBy = "Admin")
        {
            // The arguments are pasted straight into the SQL text, so a value must not contain a
            // single quote. Timestamps are stored as text that the stub's SysConfig parses as UTC.
            return $"INSERT INTO SYSCONFIG (CONFIGTYPE, ID, VALUE, EXPIRATION, USERCOUNT, LICENSEVERSION, CREATEDDATETIME, CREATEDBY, MODIFIEDDATETIME, MODIFIEDBY) VALUES ({_configType}, {_id}, '{_value}', '2027-12-31', 5, 7, '2026-01-02 03:04:05', '{_createdBy}', '2026-07-08 09:10:11', 'Editor');";
        }

        private static string Found(string _description, int _id, string _createdBy = "Admin")
        {
            // The script shows timestamps in the user's time zone. In the stub that is
            // TimeZoneInfo.Local with the same format, so converting here keeps the expected text
            // right on a machine in any time zone.
            Func<DateTime, string> local = utc => TimeZoneInfo.ConvertTimeFromUtc(utc, TimeZoneInfo.Local).ToString("yyyy-MM-ddTHH:mm:ss");
            return Info + $"Found {_description}: Id {_id}, Expiration \"2027-12-31\", User count 5, License version 7, created {local(new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc))} by {_createdBy}, last modified {local(new DateTime(2026, 7, 8, 9, 10, 11, DateTimeKind.Utc))} by Editor.";
        }

        [Fact]
        public void IdFromMetadataDeletesItsAccessCodes()
        {
            // Only type-0 rows with id 7 go, and both do, whatever their creator. The type-0 row
            // with id 8 and the type-1 row with id 7 stay.
            var result = Run(Row(0, 7, "A") + Row(0, 7, "B", "Other") + Row(0, 8, "C") + Row(1, 7, "X"), "--license-code", "LACLicenseCode=7");

            Assert.Equal(0, result.exitCode);
            Assert.Equal(new[]
            {
                Info + "License code \"LACLicenseCode\" exists in metadata, id: 7.",
                Found("access code record for license code \"LACLicenseCode\"", 7),
                Found("access code record for license code \"LACLicenseCode\"", 7, "Other"),
                Info + "Deleted 2 access code record(s) for license code \"LACLicenseCode\" (id 7).",
                Restart
            }, result.infolog);
            Assert.Equal(new[] { "0 8 C", "1 7 X" }, result.rowsLeft);
        }

        [Fact]
        public void IdFromKernelTableDeletesItsAccessCodes()
        {
            // No --license-code is given, so the metadata lookup fails and id 9 comes from
            // LICENSECODEIDTABLE. The row with id 10 stays, although 10 is also in that table,
            // because only the named code is targeted.
            var result = Run("INSERT INTO LICENSECODEIDTABLE VALUES (9, 'LACLicenseCode'), (10, 'Other');" + Row(0, 9, "A") + Row(0, 10, "B") + Row(1, 9, "X"));

            Assert.Equal(new[]
            {
                NotInMetadata,
                Info + "License code \"LACLicenseCode\" found in kernel table LICENSECODEIDTABLE, id: 9.",
                Found("access code record for license code \"LACLicenseCode\"", 9),
                Info + "Deleted 1 access code record(s) for license code \"LACLicenseCode\" (id 9).",
                Restart
            }, result.infolog);
            Assert.Equal(new[] { "0 10 B", "1 9 X" }, result.rowsLeft);
        }

        [Fact]
        public void UnknownLicenseCodeSweepsOrphanedAccessCodes()
        {
            // Neither source knows the name, so the sweep deletes every type-0 row whose id is
            // unknown. The rows are found in insertion order (21, 20, 21), which gives 3
            // deletions, and the type-1 row stays.
            var result = Run(Row(0, 21, "A") + Row(1, 20, "X") + Row(0, 20, "B") + Row(0, 21, "C"));

            Assert.Equal(new[]
            {
                NotInMetadata,
                NotKnown,
                Found("orphaned access code record", 21),
                Found("orphaned access code record", 20),
                Found("orphaned access code record", 21),
                Info + "Deleted 3 orphaned access code record(s).",
                Restart
            }, result.infolog);
            Assert.Equal(new[] { "1 20 X" }, result.rowsLeft);
        }

        [Fact]
        public void SweepKeepsEmptyValuesAndIdsKnownInMetadataOrKernelTable()
        {
            // Nothing is swept here. Id 21 has an empty value, id 22 is declared in metadata as
            // Another, and id 23 is in the kernel table.
            var result = Run("INSERT INTO LICENSECODEIDTABLE VALUES (23, 'Other');" + Row(0, 21, "") + Row(0, 22, "A") + Row(0, 23, "B"), "--license-code", "Another=22");

            Assert.Equal(new[] { NotInMetadata, NotKnown, Info + "No orphaned access code record found.", NothingToDo }, result.infolog);
            Assert.Equal(new[] { "0 21 ", "0 22 A", "0 23 B" }, result.rowsLeft);
        }

        [Fact]
        public void KnownIdWithoutAccessCodesDeletesNothing()
        {
            // Id 7 is known but holds only a type-1 row, so no access code row matches and both
            // rows survive.
            var result = Run(Row(1, 7, "X") + Row(0, 8, "A"), "--license-code", "LACLicenseCode=7");

            Assert.Equal(new[]
            {
                Info + "License code \"LACLicenseCode\" exists in metadata, id: 7.",
                Info + "No access code record found for license code \"LACLicenseCode\" (id 7).",
                NothingToDo
            }, result.infolog);
            Assert.Equal(new[] { "1 7 X", "0 8 A" }, result.rowsLeft);
        }

        [Fact]
        public void UnreadableKernelTableWarnsAndGoesOnToTheSweep()
        {
            // Dropping the table makes its read fail. The test expects a warning, not an error,
            // and then the sweep. Id 31 survives because metadata declares it.
            var result = Run("DROP TABLE LICENSECODEIDTABLE;" + Row(0, 30, "A") + Row(0, 31, "B"), "--license-code", "Another=31");

            Assert.Equal(new[]
            {
                NotInMetadata,
                "Warning: Running custom script: LACCustomScript_RemoveLACLicenseCode\tUnable to read kernel table LICENSECODEIDTABLE.",
                NotKnown,
                Found("orphaned access code record", 30),
                Info + "Deleted 1 orphaned access code record(s).",
                Restart
            }, result.infolog);
            Assert.Equal(new[] { "0 31 B" }, result.rowsLeft);
        }

        [Fact]
        public void ExtensionsWrapMainAndSeeItsArgs()
        {
            List<string> calls = new List<string>();
            List<object> argsSeen = new List<object>();
            // The wrapper stands in for an extension method. It calls mainCoC, so the next link in
            // the chain runs between its two entries in calls.
            LACCustomScript_RemoveLACLicenseCode.mainDelegate wrapper = _args =>
            {
                calls.Add("wrapper");
                argsSeen.Add(_args);
                LACCustomScript_RemoveLACLicenseCode.LACCustomScript_RemoveLACLicenseCodeCoCHelper.mainCoC(null, _args);
                calls.Add("wrapper done");
            };

            LACCustomScript_RemoveLACLicenseCode.LACCustomScript_RemoveLACLicenseCodeCoCHelper.mainList.Add(wrapper);
            // The pre and post delegates read the same "_args" argument that the wrapper received.
            LACCustomScript_RemoveLACLicenseCode.__k_LACCustomScript_RemoveLACLicenseCodeCoCMainPreDelegate = _prePostArgs => { calls.Add("pre"); argsSeen.Add(_prePostArgs.getArg("_args")); };
            LACCustomScript_RemoveLACLicenseCode.__k_LACCustomScript_RemoveLACLicenseCodeCoCMainpostDelegate = _prePostArgs => { calls.Add("post"); argsSeen.Add(_prePostArgs.getArg("_args")); };

            try
            {
                // An empty database is enough here, since the test checks only the call order and
                // the arguments passed.
                var result = Run("");

                // The expected order shows that the wrapper runs outermost and that pre and post
                // run inside its call to mainCoC.
                Assert.Equal(new[] { "wrapper", "pre", "post", "wrapper done" }, calls);
                Assert.IsType<Args>(argsSeen[0]);
                // Every hook must see the very Args instance that Main created, not a copy.
                Assert.All(argsSeen, _args => Assert.Same(argsSeen[0], _args));
                Assert.Equal(NothingToDo, result.infolog.Last());
            }
            finally
            {
                LACCustomScript_RemoveLACLicenseCode.LACCustomScript_RemoveLACLicenseCodeCoCHelper.mainList.Remove(wrapper);
                LACCustomScript_RemoveLACLicenseCode.__k_LACCustomScript_RemoveLACLicenseCodeCoCMainPreDelegate = null;
                LACCustomScript_RemoveLACLicenseCode.__k_LACCustomScript_RemoveLACLicenseCodeCoCMainpostDelegate = null;
            }
        }
    }
}
