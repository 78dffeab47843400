using System.Drawing;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The wizard's step navigator. Page IDs follow the tree: the first group node is the start
    /// page 0, and the leaf nodes are pages 1, 2, ... in tree order (simple tree: 1 load, 2 crop,
    /// 3 edit, 4 classify, 5 end). Switching pages goes through frmWizard.ShowTabPage.
    /// </summary>
    public class TreeViewEx : TreeView
    {
        frmWizard m_frmWizard;

        public TreeViewEx(frmWizard f)
        {
            m_frmWizard = f;
            HideSelection = false;
        }

        public void SwitchPageByNode(TreeNode node)
        {
            int nPageID = 0;
            int nLeaf = 0;
            foreach (TreeNode leaf in getPageNodes())
            {
                if (leaf == node)
                {
                    nPageID = nLeaf;
                }
                nLeaf++;
            }
            m_frmWizard.ShowTabPage(nPageID);
        }

        /// <summary>
        /// A page marked done is shown in gray in the navigator.
        /// </summary>
        public void setPageDone(int nPageID, bool bDone)
        {
            int nLeaf = 0;
            foreach (TreeNode leaf in getPageNodes())
            {
                if (nLeaf == nPageID)
                {
                    leaf.ForeColor = bDone ? Color.Gray : ForeColor;
                }
                nLeaf++;
            }
        }

        public int getWQPageCount()
        {
            return getPageNodes().Count;
        }

        /// <summary>
        /// The node of each page ID: the first group node, then every leaf in tree order.
        /// </summary>
        System.Collections.Generic.List<TreeNode> getPageNodes()
        {
            System.Collections.Generic.List<TreeNode> listNode = new System.Collections.Generic.List<TreeNode>();
            if (Nodes.Count > 0)
            {
                listNode.Add(Nodes[0]);
            }
            addLeafNodes(Nodes, listNode);
            return listNode;
        }

        void addLeafNodes(TreeNodeCollection nodes, System.Collections.Generic.List<TreeNode> listNode)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    listNode.Add(node);
                }
                else
                {
                    addLeafNodes(node.Nodes, listNode);
                }
            }
        }
    }
}
