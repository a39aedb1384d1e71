/*
 * Plain data holder for one module entry of a license. Each property reads and writes its own
 * backing field with no validation. The UTC times are kept as strings, so any parsing or
 * formatting is left to whoever fills or reads the object.
 */
namespace BravaZa.GeoCAD.Utils
{
  public class LicenseModuleViewItem
  {
    private long modId;
    private string modName;
    private string modCode;
    private long clientModId;
    private string beginAt;
    private string warnAt;
    private string endAt;
    private bool active;

    public long ModuleId { get { return modId; } set { modId = value; } }
    public string ModuleName { get { return modName; } set { modName = value; } }
    public string ModuleCode { get { return modCode; } set { modCode = value; } }
    public long ClientModuleId { get { return clientModId; } set { clientModId = value; } }
    /// <summary>
    /// Stored as text; nothing checks that the value is a valid timestamp.
    /// </summary>
    public string BeginAtUtc { get { return beginAt; } set { beginAt = value; } }
    public string WarningAtUtc { get { return warnAt; } set { warnAt = value; } }
    public string EndAtUtc { get { return endAt; } set { endAt = value; } }
    public bool IsActive { get { return active; } set { active = value; } }
  }
}
