namespace CaltaRia.Entities;

/// <summary>
/// Interface representing an entity that can be referenced in the Alvifen system.
/// </summary>
internal interface IReferenceableEntity
{
    /// <summary>
    /// Gets the Component ID of the entity.
    /// </summary>
    public int ComponentID { get; }
}
