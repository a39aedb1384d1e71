/*
 * Plain data holder for one license row and its activation details. Each scalar property is backed
 * by its own field and no value is validated. The activation fields hold whatever was set,
 * whatever HasActivation says. Timestamps are strings, and the license's module entries live in a
 * separate list.
 */
namespace BravaZa.GeoCAD.Utils
{
  using System.Collections.Generic;

  public class LicenseViewItem
  {
    private long licId;
    private string licKey;
    private string displayName;
    private string typeName;
    private bool active;
    private int licVersion;
    private bool hasActivation;
    private long actId;
    private string actStatus;
    private string machine;
    private string lastRunAt;
    private string lastValidatedAt;

    /// <summary>
    /// Modules starts as an empty list, so readers can enumerate it without a null check. The
    /// public setter can still replace it with null.
    /// </summary>
    public LicenseViewItem() { Modules = new List<LicenseModuleViewItem>(); }

    public long LicenseId { get { return licId; } set { licId = value; } }
    public string LicenseKey { get { return licKey; } set { licKey = value; } }
    public string DisplayName { get { return displayName; } set { displayName = value; } }
    public string LicenseTypeName { get { return typeName; } set { typeName = value; } }
    public bool IsActive { get { return active; } set { active = value; } }
    public int LicenseVersion { get { return licVersion; } set { licVersion = value; } }
    public bool HasActivation { get { return hasActivation; } set { hasActivation = value; } }
    public long ActivationId { get { return actId; } set { actId = value; } }
    public string ActivationStatus { get { return actStatus; } set { actStatus = value; } }
    public string MachineName { get { return machine; } set { machine = value; } }
    public string LastRunAtUtc { get { return lastRunAt; } set { lastRunAt = value; } }
    public string LastValidatedAtUtc { get { return lastValidatedAt; } set { lastValidatedAt = value; } }
    /// <summary>
    /// Browsable(false) hides Modules from components that honor the attribute, such as a property
    /// grid, so only the scalar fields show there.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public List<LicenseModuleViewItem> Modules { get; set; }
  }
}
