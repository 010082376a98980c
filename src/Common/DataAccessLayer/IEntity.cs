namespace Cyrovio.Common.DataAccessLayer
{
    /// <summary>
    /// A table row with an int identity key, wrapped by a DomainEntity.
    /// </summary>
    public interface IEntity
    {
        int ID { get; set; }
    }
}
