/// <summary>
/// One weight of a chance table; Helper.RandomDistrib rewrites the weights in place.
/// </summary>
public class TableValue
{
    public double value;
}
