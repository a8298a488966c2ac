/// <summary>
/// Holds one grid and its on/off flag.
/// </summary>
class GridState
{
    private ZalriLio.SQL.Grids.Grid grid;
    private bool flag;

    public GridState()
    {
        // Starts off; the grid stays null until assigned.
        flag = false;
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
            return flag;
        }

        set
        {
            flag = value;
        }
    }
}
