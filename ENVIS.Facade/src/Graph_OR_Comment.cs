namespace ENVIS.Facade
{
    /// <summary>
    /// Kind of ticket a data store keeps for a record and archive, as the stores' tableGraf
    /// argument takes it: 1 for comments on the table, 2 for tickets that carry a graph.
    /// </summary>
    public enum Graph_OR_Comment
    {
        Comment = 1,
        Graph = 2
    }
}
