/*
 * Constructor for the nested CachedResult struct, storing the given CachedState flags as its
 * state.
 */
using System;

internal partial class QuickResultCache : FileCacheBase, IDisposable
{

    #region CachedResult

    private partial struct CachedResult
    {
        internal CachedResult(CachedState flags)
        {
            state = flags;
        }
    }
    #endregion


}
