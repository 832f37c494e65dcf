namespace Processcostv3.Domain.Contracts
{
    public interface IEntity<TId>
    {
        TId Id { get; set; }
    }

    /// <summary>
    /// CreatedBy is filled with the signed-in user's id when the entity is first saved.
    /// </summary>
    public interface IAuditableEntity
    {
        string CreatedBy { get; set; }
    }

    public abstract class AuditableEntity<TId> : IEntity<TId>, IAuditableEntity
    {
        public TId Id { get; set; }
        public string CreatedBy { get; set; }
    }
}
