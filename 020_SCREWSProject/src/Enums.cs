/*
 * Enumerations for connection type, calculation type, material category, load duration and
 * fastener head type.
 */
namespace SCREWS.Project
{
  public enum ConnectionType
  {
    SINGLE,
    DOUBLE
  }

  public enum CalculationType
  {
    VERIFICATION
  }

  public enum MaterialCategory
  {
    PLYWOOD,
    SOLID,
    GLULAM,
    LVL
  }
  public enum LoadDuration
  {
    PERMANENT,
    LONG_TERM,
    MEDIUM_TERM,
    SHORT_TERM,
    INSTANTANEOUSE
  }

  public enum TypeHead
  {
    /// <summary>
    /// Numbering starts at 1, so PAN is 4 and default(TypeHead), which is 0, names no member.
    /// </summary>
    COUNTERSUNK = 1,
    HEXAGONAL,
    ROUND,
    PAN
  }
}
