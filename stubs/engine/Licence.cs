// Engine stand-in (stubs/engine): the licence module. No licence server, key file or module licence exists here, so every answer refuses.
internal partial class Module1
{
	/// <summary>Module licence gate of the plug-in loader: no module is licensed.</summary>
	internal static unsafe bool hnv(uint moduleId, sbyte* guid) => false;

	/// <summary>The licence list as JSON: there is none (no server).</summary>
	internal static unsafe sbyte* LicenseListJson() => null;

	/// <summary>A demo key comes from the server: none is granted.</summary>
	internal static unsafe sbyte* LicenseRequestDemo() => null;

	/// <summary>Releasing a licence needs the server: refused.</summary>
	internal static unsafe bool LicenseRelease(sbyte* key) => false;
}
