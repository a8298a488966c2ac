using System;
using System.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

/// <summary>
/// The other half of FilterListControl: a type row's summary of its members, applying the edits
/// to the engine's filters, and the buttons' state.
/// </summary>
internal partial class FilterListControl
{
    private Font boldFont;

    private enum FilterItemKind
    {
        Type,
        Member
    }

    private partial class FilterItem
    {
        private FilterItemKind kind;

        /// <summary>
        /// A member row's property name; a type row's type name without its category.
        /// </summary>
        public string Name
        {
            get
            {
                if (kind == FilterItemKind.Member)
                {
                    return memberName;
                }
                string category, name;
                SplitTypeName(itemType, out category, out name);
                return name;
            }
        }
    }

    /// <summary>
    /// A type row shows shown (1) when all its members are shown, hidden (0) when all are hidden,
    /// else mixed (2).
    /// </summary>
    private void RefreshChildNodes(TreeListNode typeNode)
    {
        if (typeNode == null || typeNode.Nodes.Count == 0)
        {
            return;
        }
        int code = -1;
        foreach (TreeListNode node in typeNode.Nodes)
        {
            int member = ((FilterItem)node.Tag).ActionCode;
            code = code == -1 || code == member ? member : 2;
        }
        typeNode.SetValue(colShow, code);
    }

    /// <summary>
    /// Gives the engine every member action edited, a type row's edit going to all its members.
    /// Returns whether anything changed.
    /// </summary>
    private bool ApplyChanges(TreeListNodes nodes)
    {
        bool changed = false;
        foreach (TreeListNode typeNode in nodes)
        {
            FilterItem typeItem = (FilterItem)typeNode.Tag;
            foreach (TreeListNode node in typeNode.Nodes)
            {
                FilterItem item = (FilterItem)node.Tag;
                if (typeItem.IsModified)
                {
                    item.ActionText = typeItem.ActionText;
                }
                if (item.IsModified)
                {
                    item.Apply();
                    changed = true;
                }
            }
        }
        if (changed)
        {
            RefreshTree();
        }
        UpdateButtons();
        return changed;
    }

    private bool HasChanges()
    {
        foreach (TreeListNode typeNode in treeList.Nodes)
        {
            if (((FilterItem)typeNode.Tag).IsModified)
            {
                return true;
            }
            foreach (TreeListNode node in typeNode.Nodes)
            {
                if (((FilterItem)node.Tag).IsModified)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void UpdateButtons()
    {
        bool changes = HasChanges();
        btnApply.Enabled = changes;
        btnRevert.Enabled = changes;
    }

    /// <summary>
    /// Edited rows show in bold.
    /// </summary>
    private void treeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
    {
        FilterItem item = e.Node.Tag as FilterItem;
        if (item != null && item.IsModified)
        {
            e.Appearance.Font = boldFont ?? (boldFont = new Font(Font, FontStyle.Bold));
        }
    }
}
