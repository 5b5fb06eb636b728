/// <summary>
/// Base for anything placed in a colony sector, carrying its codename.
/// </summary>
public abstract class SectorableEntity {
    public string codename;
}
