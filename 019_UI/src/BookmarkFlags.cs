/*
 * Keeps one boolean per bookmark without allocating storage until it is needed: until the first
 * write every index reads back the base state, and that first write creates a BitArray of the
 * bookmark count filled with the base state.
 */
using System;
using System.Collections;
using ZalriLio.SQLDataCompare.Engine;
using System.Windows.Forms;
using ZalriLio.SQLDataCompare.UI;

internal class BookmarkFlags
{
    private BitArray mAll = null;
    private int mBmCount;
    private Boolean mBasestate = true;

    public BookmarkFlags(int bookmarkCount, Boolean baseState)
    {
        mBmCount = bookmarkCount;
        mBasestate = baseState;
    }

    public void Reset(Boolean baseState)
    {
        mAll = null;
        mBasestate = baseState;
    }

    public Boolean this[int index]
    {
        get
        {
            // Before any write the index is never range-checked, so any value, even a negative
            // one, returns the base state.
            if (mAll == null) return mBasestate;
            return mAll[index];
        }
        set
        {
            if (mAll == null)
            {
                mAll = new BitArray(mBmCount, mBasestate);
            }
            mAll[index] = value;
        }
    }
}
