namespace Assets.ProductionScripts.Data
{
    /// <summary>
    /// A traceable symbol: its id, its views, and its tracing parts traced one after the other.
    /// </summary>
    public interface ISymbol
    {
    }
}
