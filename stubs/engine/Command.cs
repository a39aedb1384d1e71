// Engine stand-in (stubs/engine): the native command object (its GCHandle to the managed command, the selected-geometry
// list at +76), the command canvases and the registry of helper shapes ("articles") per command.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Types
{
	/// <summary>Native command: id @0, GCHandle of the managed command @4 (8 bytes), selected geometries @76.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 96)]
	public struct Command
	{
		[FieldOffset(0)] public int Id;
		[FieldOffset(4)] public nint ManagedCommand;
		[FieldOffset(76)] public Geometries Geometries;
	}
}

namespace BravaZa.GeoCAD.Commands
{
	/// <summary>The native command under the name the engine's selection glue gives it.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 96)]
	public struct WindowsManagedCommand
	{
		[FieldOffset(0)] public Types.Command Command;
	}
}

namespace BravaZa.GeoCAD
{
	/// <summary>Codes of IMainForm.Notify.</summary>
	public enum MainFormNotification
	{
		ShowStatusText
	}

	/// <summary>The host's main window parts that dialogs reach without an IMainForm (set by the host).</summary>
	public static class MainFormSingleton
	{
		/// <summary>The active drawing window.</summary>
		public static System.Windows.Forms.Control ActiveChild { get; set; }
	}

	public static class Constants
	{
		public const int ObjectTypeCount = (int)Types.ObjectType.Count;
	}
}

internal static unsafe partial class Module1
{
	static int lastCommandId;
	static uint lastCanvas = 2u;
	/// <summary>Canvas id → native command that created it (ids 0 and 1 are the renderer's shared canvases, 2 its geometry).</summary>
	internal static readonly Dictionary<uint, nint> CommandCanvases = new Dictionary<uint, nint>();
	/// <summary>Native command → its helper shapes, in creation order.</summary>
	internal static readonly Dictionary<nint, List<BravaZa.GeoCAD.Commands.HelperObject>> CommandArticles = new Dictionary<nint, List<BravaZa.GeoCAD.Commands.HelperObject>>();

	/// <summary>Allocates a native command of size bytes (a Command or a record starting with one).</summary>
	internal static BravaZa.GeoCAD.Types.Command* CommandConstruct(uint size)
	{
		var c = (BravaZa.GeoCAD.Types.Command*)@new(Math.Max(size, (uint)sizeof(BravaZa.GeoCAD.Types.Command)));
		c->Id = ++lastCommandId;
		grr(&c->Geometries);
		return c;
	}

	/// <summary>Links the native command to its managed command.</summary>
	internal static void CommandAttach(BravaZa.GeoCAD.Types.Command* c, BravaZa.GeoCAD.Commands.AbstractCommand managed)
	{
		if (c != null) c->ManagedCommand = GCHandle.ToIntPtr(GCHandle.Alloc(managed));
	}

	internal static BravaZa.GeoCAD.Commands.AbstractCommand CommandManaged(BravaZa.GeoCAD.Types.Command* c) =>
		c == null || c->ManagedCommand == 0 ? null : (BravaZa.GeoCAD.Commands.AbstractCommand)GCHandle.FromIntPtr(c->ManagedCommand).Target;

	/// <summary>Frees the native command: its canvases, helper shapes, list block and GCHandle.</summary>
	internal static void CommandDestruct(BravaZa.GeoCAD.Types.Command* c)
	{
		if (c == null) return;
		var canvases = new List<uint>();
		foreach (var kv in CommandCanvases) if (kv.Value == (nint)c) canvases.Add(kv.Key);
		foreach (var canvas in canvases) gvc(c, canvas);
		if (CommandArticles.TryGetValue((nint)c, out var articles))
			foreach (var a in articles.ToArray()) a.Dispose();
		CommandArticles.Remove((nint)c);
		grs(&c->Geometries);
		if (c->ManagedCommand != 0) GCHandle.FromIntPtr(c->ManagedCommand).Free();
		delete(c);
	}

	/// <summary>Creates a canvas for the command and returns its id.</summary>
	internal static uint gro(BravaZa.GeoCAD.Types.Command* c, bool selected)
	{
		CommandCanvases[++lastCanvas] = (nint)c;
		return lastCanvas;
	}

	/// <summary>Clears a canvas on the renderer of the command's project.</summary>
	internal static void gvb(BravaZa.GeoCAD.Types.Command* c, uint canvas)
	{
		var renderer = CommandManaged(c)?.Project?.ActiveRenderer;
		if (renderer == null) return;
		using (var ctx = renderer.BeginContext(canvas))
		{
			ctx.ClearCanvas();
			ctx.End(true);
		}
	}

	/// <summary>Deletes a canvas of the command: it is cleared and its id released.</summary>
	internal static void gvc(BravaZa.GeoCAD.Types.Command* c, uint canvas)
	{
		gvb(c, canvas);
		CommandCanvases.Remove(canvas);
	}

	/// <summary>Number of geometries in a list.</summary>
	internal static int gru(BravaZa.GeoCAD.Geometries* list) => list->Count();

	/// <summary>
	/// The helper shapes that DrawArticle draws on a canvas: the visible helpers of the command that owns the
	/// canvas, or for a shared canvas those of every live command.
	/// </summary>
	internal static List<IHelperObject> Articles(uint canvas)
	{
		var result = new List<IHelperObject>();
		foreach (var kv in CommandArticles)
			if (!CommandCanvases.TryGetValue(canvas, out var owner) || owner == kv.Key)
				foreach (var a in kv.Value) if (a.Visible) result.Add(a);
		return result;
	}
}
