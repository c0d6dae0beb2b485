/*
 * Turns a flat list of records, where each record names its own ID and its parent's ID, into
 * WinForms tree nodes, and turns those trees back into record lists. It also manages check marks
 * and context menus across the trees. DataNode holds one record and DataTreeNode attaches it to a
 * TreeNode. The static TreeViewOperate methods build trees recursively from the list, where a
 * parent ID of 0 marks a root. They search trees by NodeID and Type, collect records in preorder,
 * and walk ancestors or descendants in the flat list. Most methods catch every exception, so a
 * failure deep in a recursion surfaces only as a null result or no effect.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Management;
using System.Web;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// RowsExported 事件处理
    /// </summary>
    public class RowsExportedEventArgs : EventArgs
    {
        //构造函数
        public RowsExportedEventArgs(int rowIndex)
        {
            this.rowIndex = rowIndex;
        }
        //成员字段
        private int rowIndex;
        /// <summary>
        /// Read-only: the index is fixed when the event arguments are built, so a handler cannot
        /// change the row being reported.
        /// </summary>
        public int RowIndex
        {
            get { return rowIndex; }
        }
    }

    #region DataNode 类
    /// <summary>
    /// 通用树型结构节点 - 数据类型
    /// </summary>
    public class DataNode : IComparable<DataNode>, IEquatable<DataNode>
    {
        #region 私有字段
        /// <summary>
        /// Identifies the record together with _type. Equals compares only these two fields, and
        /// tree building attaches as children the records whose _parentNodeID equals this value.
        /// </summary>
        private int _nodeID;
        /// <summary>
        /// Zero makes the record a root for GetTreeNodes; any other value links it to the record
        /// with that NodeID.
        /// </summary>
        private int _parentNodeID;
        /// <summary>
        /// The only key CompareTo uses, so sorted trees order siblings by it.
        /// </summary>
        private int _showOrder;
        /// <summary>
        /// Starts as empty so that a node made with the parameterless constructor has non-null Name
        /// and Type.
        /// </summary>
        private string _name = "";
        private string _type = "";
        #endregion

        #region 构造函数
        public DataNode()
        {
        }

        public DataNode(int nodeID, int parentNodeID, int showOrder, string name, string type)
        {
            _nodeID = nodeID;
            _parentNodeID = parentNodeID;
            _showOrder = showOrder;
            _name = name;
            _type = type;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="node"></param>
        public DataNode(DataNode node)
        {
            // A null source leaves the defaults in place (zero IDs, empty strings) instead of
            // throwing, which yields a record with NodeID 0 and ParentNodeID 0.
            if (node != null)
            {
                _nodeID = node.NodeID;
                _parentNodeID = node.ParentNodeID;
                _showOrder = node.ShowOrder;
                _name = node.Name;
                _type = node.Type;
            }
        }
        #endregion

        #region 属性
        public int NodeID
        {
            get { return _nodeID; }
            set { _nodeID = value; }
        }

        public int ParentNodeID
        {
            get { return _parentNodeID; }
            set { _parentNodeID = value; }
        }

        public int ShowOrder
        {
            get { return _showOrder; }
            set { _showOrder = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        #endregion

        #region 实现接口
        /// <summary>
        /// 实现比较接口
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(DataNode other)
        {
            int flag = 0;
            try
            {
                if (other != null)
                {
                    // Orders by the difference in ShowOrder. For example, 3 against 5 gives -2, so
                    // this node comes first. Equal orders give 0, and List.Sort leaves such ties
                    // in no fixed order.
                    flag = this.ShowOrder - other.ShowOrder;
                }
                else
                {
                    // A null other counts as smaller, so nulls sort ahead of any node.
                    flag = 1;
                }
            }
            catch (Exception)
            {
            }
            return flag;
        }

        /// <summary>
        /// 实现判断接口
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(DataNode other)
        {
            bool isEqual = false;
            try
            {
                if (other != null)
                {
                    // Only NodeID and Type are compared; Name, ParentNodeID and ShowOrder are
                    // ignored, so a renamed or moved record still finds its tree node in
                    // GetDataTreeNode.
                    if (other.NodeID == this.NodeID && other.Type == this.Type)
                    {
                        isEqual = true;
                    }
                    else
                    {
                        isEqual = false;
                    }
                }
            }
            catch (Exception)
            {
                isEqual = false;
            }
            return isEqual;
        }
        #endregion
    }
    #endregion

    #region DataTreeNode 类
    /// <summary>
    /// 通用树型结构节点 - 树节点类型
    /// </summary>
    public class DataTreeNode : TreeNode
    {
        #region 私有字段
        private DataNode _data;
        #endregion

        #region 构造函数
        public DataTreeNode(DataNode data)
        {
            _data = data;
            // The label is copied once from Name; a null data throws NullReferenceException here.
            this.Text = _data.Name;
        }
        #endregion

        #region 属性
        public DataNode Data
        {
            get
            {
                return _data;
            }
            set
            {
                // Replaces the record without touching Text, so the visible label keeps the old
                // name.
                this._data = value;
            }
        }
        #endregion
    }
    #endregion

    #region TreeViewOperate 类
    /// <summary>
    /// 通用树型结构节点操作类
    /// </summary>
    public static class TreeViewOperate
    {
        #region 将 List<DataNode> 数据列表，转为 TreeNode
        /// <summary>
        /// 将 List<DataNode> 数据列表，转为 TreeNode
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static DataTreeNode GetTreeNode(List<DataNode> list, DataNode node, bool sorted)
        {
            // Builds the subtree by recursively adding every list entry whose ParentNodeID equals
            // node.NodeID. Parent links must not loop back, for example an entry that is its own
            // parent, because the recursion keeps no visited set. Any exception, including a null
            // node or list, makes the whole call return null.
            try
            {
                DataTreeNode root = new DataTreeNode(node);
                if (sorted)
                {
                    // Sorted mode collects the direct children first so they can be ordered by
                    // ShowOrder before becoming nodes.
                    List<DataNode> subNodes = new List<DataNode>();
                    foreach (DataNode DN in list)
                    {
                        if (DN.ParentNodeID == node.NodeID)
                            subNodes.Add(DN);
                    }
                    subNodes.Sort();
                    foreach (DataNode DN in subNodes)
                    {
                        // Each level rescans the whole list, so building a tree of n records takes
                        // about n squared comparisons.
                        TreeNode subNode = GetTreeNode(list, DN, sorted);
                        root.Nodes.Add(subNode);
                    }
                }
                else
                {
                    // Unsorted mode keeps children in the order they appear in list.
                    foreach (DataNode DN in list)
                    {
                        if (DN.ParentNodeID == node.NodeID)
                        {
                            TreeNode subNode = GetTreeNode(list, DN, sorted);
                            root.Nodes.Add(subNode);
                        }
                    }
                }
                return root;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 将 List<DataNode> 数据列表，转为 TreeNode[]
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static DataTreeNode[] GetTreeNodes(List<DataNode> list, bool sorted)
        {
            try
            {
                // c always equals roots.Count and sizes the result array.
                int c = 0;
                List<DataNode> roots = new List<DataNode>();
                foreach (DataNode DN in list)
                {
                    // Only ParentNodeID 0 marks a root. A record whose parent ID matches no record
                    // ends up in no tree, and neither do its descendants.
                    if (DN.ParentNodeID == 0)
                    {
                        roots.Add(DN);
                        c++;
                    }
                }
                // With no roots the method returns null rather than an empty array, so callers
                // must check for null.
                if (c > 0)
                {
                    if (sorted)
                        roots.Sort();
                    DataTreeNode[] treeNodes = new DataTreeNode[c];
                    for (int i = 0; i < c; i++)
                    {
                        // For records {1, parent 0, order 2}, {2, parent 1} and {3, parent 0,
                        // order 1}, sorted mode gives roots 3 then 1, with 2 placed under 1.
                        treeNodes[i] = GetTreeNode(list, roots[i], sorted);
                    }
                    return treeNodes;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 将 List<DataNode> 数据列表，转为 CheckedTreeNode[]
        /// <summary>
        /// 将 List<DataNode> 数据列表，转为 CheckedTreeNode[]
        /// </summary>
        /// <param name="list"></param>
        /// <param name="checkedList"></param>
        /// <returns></returns>
        public static DataTreeNode[] GetTreeNodes(List<DataNode> list, List<DataNode> checkedList, bool sorted)
        {
            // Builds the trees first, then sets check marks on the finished nodes.
            DataTreeNode[] nodes = GetTreeNodes(list, sorted);
            if (nodes != null && checkedList != null)
            {
                foreach (DataTreeNode node in nodes)
                {
                    foreach (DataNode data in checkedList)
                    {
                        // For each checked record, only the first node in each root's tree that
                        // matches by NodeID and Type is checked. Its descendants and ancestors are
                        // left unchanged, unlike SetTreeNodeChecked(TreeNode, bool). A null
                        // checkedList leaves every node unchecked.
                        SetTreeNodeChecked(node, data, true);
                    }
                }
            }
            return nodes;
        }
        #endregion

        #region 获取 List<DataNode>
        #region 从单个子树中获取 List<DataNode>
        /// <summary>
        /// Collects records in preorder: the node first, then each child subtree in turn. Every
        /// child must be a DataTreeNode; a plain TreeNode child makes the cast throw, and the whole
        /// result becomes null. A null node also returns null.
        /// </summary>
        public static List<DataNode> GetList(DataTreeNode node)
        {
            try
            {
                List<DataNode> list = new List<DataNode>();
                if (node != null)
                {
                    DataNode data = node.Data;
                    list.Add(data);
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        list.AddRange(GetList((DataTreeNode)node.Nodes[i]));
                    }
                }
                else
                {
                    list = null;
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 从多个子树中获取 List<DataNode>
        /// <summary>
        /// Concatenates the preorder lists of each root. A null array, or a null result from any
        /// root, makes the whole result null because foreach or AddRange throws.
        /// </summary>
        public static List<DataNode> GetList(DataTreeNode[] nodes)
        {
            try
            {
                List<DataNode> list = new List<DataNode>();
                foreach (DataTreeNode node in nodes)
                {
                    list.AddRange(GetList(node));
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
        #endregion

        #region 根据勾选状态，获取 List<DataNode>
        #region 从单个子树中获取 List<DataNode>
        /// <summary>
        /// Filters the same preorder walk by Checked == isChecked. Children are visited even when
        /// their parent does not match, so passing false returns every unchecked node at any depth.
        /// </summary>
        public static List<DataNode> GetCheckedList(DataTreeNode node, bool isChecked)
        {
            try
            {
                List<DataNode> list = new List<DataNode>();
                if (node != null)
                {
                    if (node.Checked == isChecked)
                    {
                        DataNode data = node.Data;
                        list.Add(data);
                    }
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        list.AddRange(GetCheckedList((DataTreeNode)node.Nodes[i], isChecked));
                    }
                }
                else
                {
                    list = null;
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 从多个子树中获取 List<DataNode>
        /// <summary>
        /// A null array returns null, and so does a failure in any subtree.
        /// </summary>
        public static List<DataNode> GetCheckedList(DataTreeNode[] nodes, bool isChecked)
        {
            try
            {
                List<DataNode> list = new List<DataNode>();
                if (nodes != null)
                {
                    foreach (DataTreeNode node in nodes)
                    {
                        list.AddRange(GetCheckedList(node, isChecked));
                    }
                }
                else
                {
                    list = null;
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 从 TreeNodeCollection 中获取 List<DataNode>
        public static List<DataNode> GetCheckedList(TreeNodeCollection nodes, bool isChecked)
        {
            List<DataNode> list = null;
            try
            {
                list = new List<DataNode>();
                // A null collection gives an empty list here, unlike the array overload, which
                // returns null.
                if (nodes != null)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // Every node in the collection must be a DataTreeNode; otherwise the cast
                        // throws and the result becomes null.
                        DataTreeNode node = (DataTreeNode)nodes[i];
                        list.AddRange(GetCheckedList(node, isChecked));
                    }
                }
            }
            catch (Exception)
            {
                list = null;
            }
            return list;
        }
        #endregion
        #endregion

        #region 设置单个节点的 Checked 状态
        /// <summary>
        /// 设置节点的 Checked 状态，及其子节点状态
        /// </summary>
        /// <param name="node"></param>
        public static void SetTreeNodeChecked(TreeNode node, bool isChecked)
        {
            try
            {
                if (node != null)
                {
                    // Checking cascades downward only: the node and all its descendants become
                    // checked, and ancestors keep their state.
                    if (isChecked)
                    {
                        // When the node belongs to a TreeView, each assignment to Checked raises
                        // its BeforeCheck and AfterCheck events, so a check handler that calls
                        // back into this method re-enters it.
                        node.Checked = true;
                        for (int i = 0; i < node.Nodes.Count; i++)
                        {
                            SetTreeNodeChecked(node.Nodes[i], true);
                        }
                    }
                    else
                    {
                        // Unchecking clears every ancestor up to the root, so no checked node
                        // keeps an unchecked descendant. The recursion below then clears all
                        // descendants, and each recursive call walks the ancestor chain again.
                        node.Checked = false;
                        TreeNode pnode = node.Parent;
                        while (pnode != null)
                        {
                            pnode.Checked = false;
                            pnode = pnode.Parent;
                        }
                        for (int i = 0; i < node.Nodes.Count; i++)
                        {
                            SetTreeNodeChecked(node.Nodes[i], false);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 设置 DataTreeNode 的 Checked 状态
        /// <summary>
        /// 设置与数据项对应节点的 Checked 状态
        /// </summary>
        /// <param name="node"></param>
        public static void SetTreeNodeChecked(DataTreeNode node, DataNode data, bool isChecked)
        {
            try
            {
                // Changes only the first node in node's subtree that matches data by NodeID and
                // Type, with no cascade to children or parents. If nothing matches, nothing
                // changes.
                DataTreeNode nd = GetDataTreeNode(node, data);
                if (nd != null)
                {
                    nd.Checked = isChecked;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 设置与数据项对应节点的 Checked 状态
        /// </summary>
        /// <param name="nodes"></param>
        public static void SetTreeNodeChecked(TreeNodeCollection nodes, DataNode data, bool isChecked)
        {
            try
            {
                // Searches each root in the collection in order and changes only the first match.
                DataTreeNode nd = GetDataTreeNode(nodes, data);
                if (nd != null)
                {
                    nd.Checked = isChecked;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 设置与数据列表各项对应节点的 Checked 状态
        /// </summary>
        /// <param name="nodes"></param>
        public static void SetTreeNodeChecked(TreeNodeCollection nodes, List<DataNode> dataList, bool isChecked)
        {
            try
            {
                // A null list does nothing. Each item is looked up separately, so k items cost k
                // full searches.
                if (dataList != null)
                {
                    for (int i = 0; i < dataList.Count; i++)
                    {
                        SetTreeNodeChecked(nodes, dataList[i], isChecked);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 递归设置所有父子树节点的 Checked 状态
        public static void SetAllTreeNodeChecked(TreeNode node, bool isChecked)
        {
            try
            {
                if (node != null)
                {
                    // Checking behaves exactly like SetTreeNodeChecked(node, true). Unchecking
                    // clears only the node and its descendants and leaves ancestors checked,
                    // unlike SetTreeNodeChecked(node, false).
                    if (isChecked)
                    {
                        SetTreeNodeChecked(node, true);
                    }
                    else
                    {
                        node.Checked = false;
                        for (int i = 0; i < node.Nodes.Count; i++)
                        {
                            SetAllTreeNodeChecked(node.Nodes[i], false);
                        }
                    }
                }
            }
            catch (Exception)
            { 
            }
        }
        #endregion

        #region 获取 DataTreeNode
        /// <summary>
        /// Depth-first preorder search that returns the first node whose Data equals data by NodeID
        /// and Type. A visited node with null Data, or a child that is not a DataTreeNode, throws
        /// and the result is null.
        /// </summary>
        public static DataTreeNode GetDataTreeNode(DataTreeNode node, DataNode data)
        {
            DataTreeNode destNode = null;
            try
            {
                if (node != null && data != null)
                {
                    if (node.Data.Equals(data))
                    {
                        destNode = node;
                    }
                    else
                    {
                        for (int i = 0; i < node.Nodes.Count; i++)
                        {
                            DataTreeNode n = (DataTreeNode)node.Nodes[i];
                            destNode = GetDataTreeNode(n, data);
                            // Stops at the first child subtree that holds a match, so later
                            // duplicates are never reached.
                            if (destNode != null)
                                break;
                        }
                    }
                }
                else
                {
                    destNode = null;
                }
            }
            catch (Exception)
            {
                destNode = null;
            }
            return destNode;
        }

        public static DataTreeNode GetDataTreeNode(TreeNodeCollection nodes, DataNode data)
        {
            DataTreeNode destNode = null;
            try
            {
                // A null collection throws on Count, and the method returns null.
                for (int i = 0; i < nodes.Count; i++)
                {
                    DataTreeNode n = (DataTreeNode)nodes[i];
                    destNode = GetDataTreeNode(n, data);
                    if (destNode != null)
                        break;
                }
            }
            catch (Exception)
            {
                destNode = null;
            }
            return destNode;
        }
        #endregion

        #region 获取给定数据项的所有父节点
        /// <summary>
        /// 获取给定数据项的所有父节点
        /// </summary>
        /// <param name="fullList"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<DataNode> GetParents(List<DataNode> fullList, DataNode data)
        {
            List<DataNode> parents = null;
            try
            {
                // Null arguments return null rather than an empty list.
                if (fullList != null && data != null)
                {
                    parents = new List<DataNode>();
                    DataNode parentNode = null;
                    for (int i = 0; i < fullList.Count; i++)
                    {
                        // The parent is found by NodeID alone, ignoring Type, and only the first
                        // entry whose NodeID equals data.ParentNodeID is taken.
                        if (fullList[i].NodeID == data.ParentNodeID)
                        {
                            parentNode = fullList[i];
                            parents.Add(fullList[i]);
                            break;
                        }
                    }
                    if (parentNode != null)
                    {
                        // Recursing on that parent orders the result from nearest parent to
                        // topmost. For the chain 4 → 3 → 1 with 1 a root, GetParents of 4 gives
                        // [3, 1]. A record with ParentNodeID 0 gives an empty list unless some
                        // entry has NodeID 0. A loop in parent links recurses without end.
                        parents.AddRange(GetParents(fullList, parentNode));
                    }
                }
            }
            catch (Exception)
            {
                parents = null;
            }
            return parents;
        }
        #endregion

        #region 获取给定数据项的所有子节点
        /// <summary>
        /// 获取给定数据项的所有子节点
        /// </summary>
        /// <param name="fullList"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<DataNode> GetChildren(List<DataNode> fullList, DataNode data)
        {
            List<DataNode> children = null;
            try
            {
                if (fullList != null && data != null)
                {
                    children = new List<DataNode>();
                    DataNode childNode = null;
                    for (int i = 0; i < fullList.Count; i++)
                    {
                        // Matches on ParentNodeID alone, ignoring Type. Each direct child is
                        // followed at once by its own descendants, giving a preorder walk in list
                        // order. For example, if 1 has children 2 and 5, 3 sits under 2, and 2
                        // comes before 5 in the list, GetChildren of 1 gives [2, 3, 5].
                        if (fullList[i].ParentNodeID == data.NodeID)
                        {
                            childNode = fullList[i];
                            children.Add(fullList[i]);
                            children.AddRange(GetChildren(fullList, childNode));
                        }
                    }
                }
            }
            catch (Exception)
            {
                children = null;
            }
            return children;
        }
        #endregion

        #region 设置 TreeNode 节点上下文菜单
        public static void SetTreeNodeContextMenu(TreeNode node, ContextMenuStrip menu)
        {
            try
            {
                if (node != null)
                {
                    // Assigns the same menu to the node and every descendant, so passing null
                    // removes the menu from the whole subtree.
                    node.ContextMenuStrip = menu;
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        SetTreeNodeContextMenu(node.Nodes[i], menu);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void SetTreeNodeContextMenu(TreeNode[] nodes, ContextMenuStrip menu)
        {
            try
            {
                // A null array does nothing, and a null entry is skipped by the single-node
                // overload.
                if (nodes != null)
                {
                    for (int i = 0; i < nodes.Length; i++)
                    {
                        SetTreeNodeContextMenu(nodes[i], menu);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
    #endregion
}
