/*
 * Keeps a current and a next execution block, plus one grid state per block key in a hashtable;
 * GetGridState creates each state lazily, and the indexer reads or replaces it.
 */
using System.Collections;

using ZalriLio.SQL.Shared;

class ExecutionTracker
{
    private ExecutionBlock currentBlock;
    private ExecutionBlock nextBlock;
    private string description;
    private Hashtable states = new Hashtable();

    public ExecutionTracker(string description)
    {
        this.description = description;
    }

    /// <summary>
    /// The state of a grid tab (keys 2 to 5), made on first use; null for the SQL tabs.
    /// </summary>
    public GridState GetGridState(BlockKey key)
    {
        if (key < BlockKey.Identical || key > BlockKey.Additional)
            return null;
        // A missing key reads as null through the indexer, so the first call stores a new state
        // and later calls return that same object.
        if (this[key] == null)
            this[key] = new GridState();
        return this[key];
    }
    public ExecutionBlock CurrentBlock
    {
        get
        {
            return currentBlock;
        }

        set
        {
            currentBlock = value;
        }
    }


    public ExecutionBlock NextBlock
    {
        get
        {
            return nextBlock;
        }

        set
        {
            nextBlock = value;
        }
    }

    public GridState this[BlockKey e]
    {
        get
        {
            // Hashtable returns null for an absent key, and the cast passes that null through.
            return (GridState)states[e];
        }
        set
        {
            states[e] = value;
        }
    }
}
