// Engine stand-in (stubs/engine): the engine module that HostApplication talks to (hook and state slots, project
// creation, global configuration, licence answers that always refuse) and HostApplication's own engine members.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace BravaZa.GeoCAD
{
	internal static unsafe class NativeModule
	{
		internal static readonly void* FirstHookSlot = Module1.@new(8);
		internal static readonly void* SecondHookSlot = Module1.@new(8);
		/// <summary>The process and the thread that started the hub, for engine code that checks its caller.</summary>
		internal static readonly int FirstHook = Process.GetCurrentProcess().Id;
		internal static readonly int SecondHook = Thread.CurrentThread.ManagedThreadId;
		internal static readonly void* ModuleHandle = NewSlot(Marshal.GetHINSTANCE(typeof(NativeModule).Module));
		internal static readonly void* ActiveProjectSlot = Module1.@new(8);
		internal static readonly int* UsePenFlag = (int*)Module1.@new(4);

		static void* NewSlot(IntPtr value)
		{
			var slot = (IntPtr*)Module1.@new(8);
			*slot = value;
			return slot;
		}

		static NativeModule() => *UsePenFlag = ReadConfig("UsePen") == "1" ? 1 : 0;

		internal static string ConfigFile => Path.Combine(Path.GetDirectoryName(typeof(NativeModule).Assembly.Location), "Data", "GeoCAD.ini");

		[DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode)]
		static extern int WriteProfile(string section, string key, string value, string file);

		[DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode)]
		static extern int ReadProfile(string section, string key, string def, char[] buffer, int size, string file);

		static string ReadConfig(string key)
		{
			var buffer = new char[64];
			try { return new string(buffer, 0, ReadProfile("GeoCAD", key, "", buffer, buffer.Length, ConfigFile)); }
			catch (DllNotFoundException) { return ""; }
		}

		/// <summary>No licence key is stored in this build.</summary>
		internal static sbyte* GetLicenseKey() => null;

		internal static char* GetLicenseTitle() => null;

		/// <summary>The licence server cannot be reached from this build: the download always fails.</summary>
		internal static bool DownloadLicenseFile() => false;

		internal static void SaveGlobalConfig()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
			WriteProfile("GeoCAD", "UsePen", (*UsePenFlag).ToString(), ConfigFile);
		}

		internal static void CloseApplication()
		{
			SaveGlobalConfig();
			*(void**)ActiveProjectSlot = null;
		}

		internal static Project* CreateNativeProject(int flags)
		{
			var p = (Project*)Module1.@new((uint)sizeof(Project));
			return p == null ? null : p->Construct();
		}

		internal static void CloseNativeProject(Project* project)
		{
			if (*(Project**)ActiveProjectSlot == project) *(void**)ActiveProjectSlot = null;
			project->Destruct();
			Module1.delete(project, (uint)sizeof(Project));
		}
	}
}

namespace BravaZa.GeoCAD.Models
{
	public static unsafe partial class HostApplication
	{
		/// <summary>The licence in use: the stored key, which this build never has.</summary>
		public static string GetCurrentActiveLicenseKey() => LicenseKey;

		internal static sbyte* GeometryGetName(BravaZa.String* name) => global::Module1.gsl(name);

		/// <summary>
		/// The engine's 256-colour index palette: 1-6 the primaries and secondaries, 7 black, 8-9 greys,
		/// 10-249 a hue wheel of 24 hues (15° apart), each in five shades at full and half saturation,
		/// 250-255 a grey ramp, 0 black.
		/// </summary>
		public static Color GetPaletteColor(byte index)
		{
			switch (index)
			{
				case 0: case 7: return Color.FromArgb(0, 0, 0);
				case 1: return Color.FromArgb(255, 0, 0);
				case 2: return Color.FromArgb(255, 255, 0);
				case 3: return Color.FromArgb(0, 255, 0);
				case 4: return Color.FromArgb(0, 255, 255);
				case 5: return Color.FromArgb(0, 0, 255);
				case 6: return Color.FromArgb(255, 0, 255);
				case 8: return Color.FromArgb(128, 128, 128);
				case 9: return Color.FromArgb(192, 192, 192);
			}
			if (index >= 250)
			{
				int g = 51 + (index - 250) * 204 / 5;
				return Color.FromArgb(g, g, g);
			}
			double hue = (index - 10) / 10 * 15.0, value = 1.0 - (index % 10) / 2 * 0.175, saturation = index % 2 == 0 ? 1.0 : 0.5;
			return FromHsv(hue, saturation, value);
		}

		static Color FromHsv(double h, double s, double v)
		{
			double c = v * s, x = c * (1 - Math.Abs(h / 60 % 2 - 1)), m = v - c, r = 0, g = 0, b = 0;
			switch ((int)(h / 60) % 6)
			{
				case 0: r = c; g = x; break;
				case 1: r = x; g = c; break;
				case 2: g = c; b = x; break;
				case 3: g = x; b = c; break;
				case 4: r = x; b = c; break;
				default: r = c; b = x; break;
			}
			return Color.FromArgb((int)Math.Round((r + m) * 255), (int)Math.Round((g + m) * 255), (int)Math.Round((b + m) * 255));
		}
	}
}
