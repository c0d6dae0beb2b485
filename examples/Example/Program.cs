/*
 * Runs one console pass over the BLLWork and Common helpers. It prints user 1's module tree and
 * add-purchase right, whether warehouse 1 is busy, and client 1's next purchase number. It then
 * lists the databases on each SQL Server found, backs up IXDEBEX to a temp file while printing
 * progress, and reads the lock number from the lock programmer's port.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BLLWork;
using Common;

namespace Example
{
    /// <summary>
    /// One user's modules and rights, a busy check, the next purchase number, the SQL Servers and
    /// their databases, a backup, and the lock number on the lock programmer.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Depth-first recursion in which each level adds two spaces, so a child of a top node
        /// prints indented by four.
        /// </summary>
        static void Print(TreeNode node, string indent)
        {
            Console.WriteLine(indent + node.Text);
            foreach (TreeNode child in node.Nodes)
                Print(child, indent + "  ");
        }

        static void Main()
        {
            int userID = 1;
            Console.WriteLine("Modules of user " + userID + ":");
            // A null result from GetTreeNodes is treated as an empty module list.
            foreach (DataTreeNode node in TreeViewOperate.GetTreeNodes(ModulePermission.GetUserModuleList(userID), true) ?? new DataTreeNode[0])
                Print(node, "  ");
            Console.WriteLine("May add a purchase: " + ModulePermission.HasModulePermission(userID, ModuleID.AddBuyIn));

            Console.WriteLine("Warehouse 1 busy: " + TransOP.IsWarehouseBusy(1));
            TransOP.ClientID = 1;
            Console.WriteLine("Next purchase number: " + TransOP.GetTransNO(1));

            foreach (string server in SQLServerDBOP.GetServerList())
            {
                // Every server found is asked with the same login, sa with password sa.
                SQLServerDBOP op = new SQLServerDBOP { ServerName = server, UserName = "sa", Password = "sa" };
                Console.WriteLine("SQL Server " + server + ": " + string.Join(", ", op.GetDatabaseList()));
            }

            string backup = Path.Combine(Path.GetTempPath(), "IXDEBEX.bak");
            SQLServerDBOP backupOp = new SQLServerDBOP();
            // The handler is subscribed before the backup starts, so every step reported during it
            // is printed.
            backupOp.BackupStepEvent += (sender, e) => Console.WriteLine("Backup " + e.Percent + "%: " + e.Message);
            backupOp.BackupDBSQL("IXDEBEX", backup);
            // FileInfo.Length throws if no file was written at that path.
            Console.WriteLine("Backed up to " + backup + " (" + new FileInfo(backup).Length + " bytes)");

            string port = KeyLockOperate.GetComNumber();
            // ReadLockCode is called only when a port was found; otherwise a dash is printed.
            Console.WriteLine("Lock programmer on " + (port ?? "no port") + ", lock number " + (port == null ? "-" : KeyLockOperate.ReadLockCode(port)));
        }
    }
}
