/*
 * Checks module lookup and permissions, tree building and walking, and GetRandomStr. It uses a
 * fixed five-node tree and the module list. Permissions are checked both on given lists and on
 * user ACL strings stored in sys_User. TreeView nodes are built sorted and unsorted, then ticked,
 * collected and given context menus. The assembly runs its tests one at a time, since several of
 * them share the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BLLWork;
using Common;
using Common.SQLServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Module tree and permissions, tree helpers and the random string.</summary>
    public class LibraryTests
    {
        // A (1) holds B (2, shown second) and D (4, shown first); C (3) is under B.
        static readonly DataNode A = new DataNode(1, 0, 0, "A", ""), B = new DataNode(2, 1, 2, "B", ""),
            C = new DataNode(3, 2, 0, "C", ""), D = new DataNode(4, 1, 1, "D", ""), E = new DataNode(5, 0, -1, "E", "");
        /// <summary>
        /// Each DataNode here takes ID, parent ID, sort order and name. E's order of -1 is why
        /// sorting puts it before A.
        /// </summary>
        static readonly List<DataNode> Tree = new List<DataNode> { A, B, C, D, E };

        static string Names(IEnumerable<DataNode> nodes)
        {
            return string.Join(",", nodes.Select(n => n.Name));
        }

        static string Names(TreeNodeCollection nodes)
        {
            return string.Join(",", nodes.Cast<DataTreeNode>().Select(n => n.Data.Name));
        }

        [Fact]
        public void ModuleRulesOnAGivenList()
        {
            Assert.Equal("新增仓库", ModulePermission.GetModuleDataNode((int)ModuleID.AddWarehouse).Name);
            Assert.Null(ModulePermission.GetModuleDataNode(9999));
            // GetFullModuleList hands back the SysModuleList instance itself, not a copy.
            Assert.Same(ModulePermission.SysModuleList, ModulePermission.GetFullModuleList());

            List<DataNode> full = ModulePermission.GetFullModuleList();
            List<DataNode> mine = new List<DataNode> { ModulePermission.GetModuleDataNode((int)ModuleID.AddBuyIn) };
            Assert.True(ModulePermission.HasModulePermission(mine, ModuleID.AddBuyIn));
            Assert.False(ModulePermission.HasModulePermission(mine, ModuleID.BuyIn));
            Assert.False(ModulePermission.HasModulePermission((List<DataNode>)null, ModuleID.AddBuyIn));
            // Against the full list, holding AddBuyIn grants BuyManage when the last argument is
            // true and not when it is false. SellManage, with no held module under it, stays
            // denied.
            Assert.True(ModulePermission.HasModulePermission(full, mine, ModuleID.BuyManage, true));
            Assert.False(ModulePermission.HasModulePermission(full, mine, ModuleID.BuyManage, false));
            Assert.False(ModulePermission.HasModulePermission(full, mine, ModuleID.SellManage, true));
            // A null entry in a given list denies.
            Assert.False(ModulePermission.HasModulePermission(new List<DataNode> { null }, ModuleID.AddBuyIn));
        }

        [Fact]
        public void UserModuleListFromTheDatabase()
        {
            // User 21's ACL includes an unknown ID, 9999, which is skipped. User 22's ACL ends in
            // a comma, and its list comes back null, like that of user 404, who does not exist.
            DbHelperSQL.ExecuteSql("insert into sys_User (UserID, UserName, UserACL) values (21, 'clerk', '11,9999,111');" +
                "insert into sys_User (UserID, UserName, UserACL) values (22, 'typo', '11,')");

            // User 1 gets every module.
            Assert.Equal(ModulePermission.SysModuleList.Count, ModulePermission.GetUserModuleList(1).Count);
            Assert.Equal("仓库设置,新增仓库", Names(ModulePermission.GetUserModuleList(21)));
            Assert.True(ModulePermission.HasModulePermission(21, ModuleID.AddWarehouse));
            Assert.False(ModulePermission.HasModulePermission(21, ModuleID.DelWarehouse));
            Assert.Null(ModulePermission.GetUserModuleList(22));
            Assert.Null(ModulePermission.GetUserModuleList(404));

            DataTreeNode[] tree = TreeViewOperate.GetTreeNodes(ModulePermission.GetUserModuleList(1), false);
            Assert.Equal("基础资料,进货管理,销售管理,存货管理,财务管理,系统管理", string.Join(",", tree.Select(n => n.Text)));
            Assert.Equal("仓库设置", tree[0].Nodes[0].Text);
        }

        [Fact]
        public void TreeNodesSortedAndUnsorted()
        {
            DataTreeNode[] unsorted = TreeViewOperate.GetTreeNodes(Tree, false);
            // The unsorted build keeps list order: roots A and E, then B before D under A, and C
            // under B.
            Assert.Equal("A,E", Names(unsorted.Select(n => n.Data)));
            Assert.Equal("B,D", Names(unsorted[0].Nodes));
            Assert.Equal("C", Names(unsorted[0].Nodes[0].Nodes));

            DataTreeNode[] sorted = TreeViewOperate.GetTreeNodes(Tree, true);
            // The sorted build orders by the sort field: E (-1) before A (0), and D (1) before B
            // (2).
            Assert.Equal("E,A", Names(sorted.Select(n => n.Data)));
            Assert.Equal("D,B", Names(sorted[1].Nodes));
            // GetList gives A first, then its subtree depth-first in sorted order: D, then B, then
            // C.
            Assert.Equal("A,D,B,C", Names(TreeViewOperate.GetList(sorted[1])));
            // A list whose only node has its parent missing gives null.
            Assert.Null(TreeViewOperate.GetTreeNodes(new List<DataNode> { C }, true));
        }

        [Fact]
        public void ParentsNearestFirstAndChildrenDepthFirst()
        {
            // Parents run nearest first, so C gives B and then A, and a root gives an empty list.
            Assert.Equal("B,A", Names(TreeViewOperate.GetParents(Tree, C)));
            Assert.Empty(TreeViewOperate.GetParents(Tree, A));
            // Children come depth-first in list order, so C follows B before D.
            Assert.Equal("B,C,D", Names(TreeViewOperate.GetChildren(Tree, A)));
            Assert.Null(TreeViewOperate.GetChildren(null, A));
        }

        [Fact]
        public void CheckedTreeNodesAndTicking()
        {
            DataTreeNode[] nodes = TreeViewOperate.GetTreeNodes(Tree, new List<DataNode> { C, E }, false);
            Assert.Equal("C,E", Names(TreeViewOperate.GetCheckedList(nodes, true)));
            // Passing false collects the unticked nodes instead.
            Assert.Equal("A,B,D", Names(TreeViewOperate.GetCheckedList(nodes, false)));

            DataTreeNode a = nodes[0], b = (DataTreeNode)a.Nodes[0];
            // Ticking A ticks its whole subtree.
            TreeViewOperate.SetTreeNodeChecked(a, true);
            Assert.Equal("A,B,C,D", Names(TreeViewOperate.GetCheckedList(a, true)));
            // Unticking C also unticks its ancestors B and A, which leaves only D ticked.
            TreeViewOperate.SetTreeNodeChecked(b.Nodes[0], false);
            Assert.Equal("D", Names(TreeViewOperate.GetCheckedList(a, true)));

            TreeViewOperate.SetAllTreeNodeChecked(a, true);
            // SetAllTreeNodeChecked changes only the node and its subtree. Unticking B clears B
            // and C but leaves A ticked, giving A and D.
            TreeViewOperate.SetAllTreeNodeChecked(b, false);
            Assert.Equal("A,D", Names(TreeViewOperate.GetCheckedList(a, true)));

            TreeViewOperate.SetTreeNodeChecked(a, B, true);
            // The node is found by ID alone, since the probe's parent, order and name are all
            // blank.
            Assert.Same(b, TreeViewOperate.GetDataTreeNode(a, new DataNode(2, 0, 0, "", "")));
            Assert.True(b.Checked);
        }

        [Fact]
        public void ContextMenuOnABranch()
        {
            DataTreeNode[] nodes = TreeViewOperate.GetTreeNodes(Tree, false);
            using (ContextMenuStrip menu = new ContextMenuStrip())
            {
                // The menu goes to branch B and its child C, but not to A above it or to D beside
                // it.
                TreeViewOperate.SetTreeNodeContextMenu(nodes[0].Nodes[0], menu);
                Assert.Same(menu, nodes[0].Nodes[0].Nodes[0].ContextMenuStrip);
                Assert.Null(nodes[0].ContextMenuStrip);
                Assert.Null(nodes[0].Nodes[1].ContextMenuStrip);
            }
        }

        [Fact]
        public void RandomStringIsDigitsAndNotTheClock()
        {
            long before = DateTime.Now.Ticks;
            string random = GenRandom.GetRandomStr();
            long after = DateTime.Now.Ticks;
            Assert.Matches("^[0-9]+$", random);
            // The number must not fall between the clock's ticks read before the call and 29980
            // ticks after the later read.
            Assert.NotInRange(long.Parse(random), before, after + 29980);
            // Two calls in a row must give different strings.
            Assert.NotEqual(random, GenRandom.GetRandomStr());
        }
    }
}
