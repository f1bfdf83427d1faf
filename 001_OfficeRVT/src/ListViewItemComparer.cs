/*
 * Orders ListView rows by the text of one subitem column, for use as a ListView's item sorter;
 * Compare casts both arguments to ListViewItem and compares that column's text with
 * String.Compare.
 */
using System;
using System.Collections;
using System.Windows.Forms;

public class ListViewItemComparer : IComparer
{
    /// <summary>
    /// Indexes SubItems, so it must be below each compared item's subitem count; index 0 is the
    /// item's own text.
    /// </summary>
    public int mi_col;
    public SortOrder mj_order;

    public ListViewItemComparer(int i_col, SortOrder j_order)
    {
        mi_col = i_col;
        mj_order = j_order;
    }

    public ListViewItemComparer()
    {
        mi_col = 0;
        mj_order = SortOrder.None;
    }

    public virtual int Compare(Object x, Object y)
    {
        int returnVal;
        ListViewItem item= null;
        ListViewItem item2 = null;
        int i_strComp;

            item = (ListViewItem)x;
            item2 = (ListViewItem)y;
            //
            // Compare two strings. All our columns are strings.
            //
            i_strComp = String.Compare(item.SubItems[mi_col].Text, item2.SubItems[mi_col].Text);
            //
            // Determine whether the sort order is ascending or descending.
            //
                if (mj_order == System.Windows.Forms.SortOrder.Ascending) {
                    returnVal = i_strComp;
                }
                else if (mj_order == System.Windows.Forms.SortOrder.Descending) {
                    // Descending flips the sign, so "a" before "b" becomes "b" before "a".
                    returnVal = -i_strComp;
                }
                else {
                    // With SortOrder.None every pair compares equal.
                    returnVal = 0;
                }

        return returnVal;
    }
}
