namespace Lanravia
{
    /// <summary>
    /// Marker of the entity models; CopyToModel copies between two of them.
    /// </summary>
    public interface IModels
    {
    }
}
