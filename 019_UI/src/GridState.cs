/// <summary>
/// Holds one grid and whether it has been initialised.
/// </summary>
class GridState
{
    private ZalriLio.SQL.Grids.Grid grid;
    private bool initialised;

    public GridState()
    {
        // Starts off; the grid stays null until assigned.
        initialised = false;
    }

    public ZalriLio.SQL.Grids.Grid Grid
    {
        get
        {
            return grid;
        }
        set
        {
            grid = value;
        }
    }

    public bool Initialised
    {
        get
        {
            return initialised;
        }

        set
        {
            initialised = value;
        }
    }
}
