namespace TALTANOR.DataManagement.Interface
{
    /// <summary>
    /// Marks the Data Manager module among the host's modules.
    /// </summary>
    public interface IDataManagerModule
    {
    }
}
