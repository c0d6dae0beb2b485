/*
 * Runs SQLServerDBOP and DbHelperSQL against the IXDEBEX database. A backup taken before a change
 * is restored, and it must bring back the earlier Remarks value, with the progress events arriving
 * in order. The test then checks that a bad name or a missing file makes the calls throw. It also
 * lists servers and databases, and checks that a wrong password fails with a message that names
 * the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using Common.SQLServer;
using Xunit;

namespace Tests
{
    /// <summary>Database backup and restore, and the SQL Servers with their databases.</summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Reads the Remarks value of the TransactionType row with ID 8, which the backup test
        /// changes and then checks.
        /// </summary>
        static string Remarks()
        {
            return DbHelperSQL.Query("select Remarks from TransactionType where TransTypeID=8").Tables[0].Rows[0][0].ToString();
        }

        [Fact]
        public void BackupThenRestoreBringsTheRowBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "IXDEBEX-" + Guid.NewGuid().ToString("N") + ".bak");
            SQLServerDBOP op = new SQLServerDBOP();
            List<int> steps = new List<int>();
            op.BackupStepEvent += (sender, e) => steps.Add(e.Percent);
            // Restore percents are stored negated, so one list keeps backup and restore steps
            // apart while keeping their order.
            op.RestoreStepEvent += (sender, e) => steps.Add(-e.Percent);
            try
            {
                DbHelperSQL.ExecuteSql("update TransactionType set Remarks='before' where TransTypeID=8");
                Assert.True(op.BackupDBSQL("IXDEBEX", file));
                DbHelperSQL.ExecuteSql("update TransactionType set Remarks='after' where TransTypeID=8");
                Assert.Equal("after", Remarks());

                Assert.True(op.RestoreDBSQL("IXDEBEX", file));
                Assert.Equal("before", Remarks());
                // Backup reports 0 and then 100. Restore also reports 0 and 100, which are stored
                // as 0 and -100, since -0 is 0.
                Assert.Equal(new List<int> { 0, 100, 0, -100 }, steps);
            }
            finally
            {
                File.Delete(file);
            }
            // The finally block has deleted the file, so restoring from it must throw, just as an
            // empty database name or a null path does.
            Assert.Throws<Exception>(() => op.BackupDBSQL("", file));
            Assert.Throws<Exception>(() => op.RestoreDBSQL("IXDEBEX", null));
            Assert.Throws<Exception>(() => op.RestoreDBSQL("IXDEBEX", file));
        }

        [Fact]
        public void ServersAndTheirDatabases()
        {
            List<string> servers = SQLServerDBOP.GetServerList();
            Assert.Contains("127.0.0.1", servers);

            SQLServerDBOP op = new SQLServerDBOP { ServerName = "127.0.0.1", UserName = "sa", Password = "sa" };
            List<string> databases = op.GetDatabaseList();
            Assert.Contains("IXDEBEX", databases);
            Assert.Contains("FtpSearch", databases);

            op.Password = "SA";
            // Changing only the case of the password makes the login fail, and the thrown message
            // must quote the user name.
            Assert.Contains("'sa'", Assert.Throws<Exception>(() => op.GetDatabaseList()).Message);
        }
    }
}
