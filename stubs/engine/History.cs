// Engine stand-in (stubs/engine): the project's undo/redo history. Each step keeps the geometries it touched: an
// append or delete takes them out of or back into their layers, an update or transform keeps a copy of their
// earlier state and swaps it with the current one on undo and redo.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD
{
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public unsafe struct HistoryManager
	{
		/// <summary>GCHandle of the managed step stacks.</summary>
		[FieldOffset(0)] public IntPtr Steps;
		[FieldOffset(8)] public Project* Project;

		internal HistoryStack Stack => (HistoryStack)GCHandle.FromIntPtr(Steps).Target;

		internal static HistoryManager* New(Project* project)
		{
			var h = (HistoryManager*)global::Module1.@new((uint)sizeof(HistoryManager));
			h->Steps = GCHandle.ToIntPtr(GCHandle.Alloc(new HistoryStack()));
			h->Project = project;
			return h;
		}

		internal static void Delete(HistoryManager* h)
		{
			if (h == null) return;
			var handle = GCHandle.FromIntPtr(h->Steps);
			((HistoryStack)handle.Target).Clear();
			handle.Free();
			global::Module1.delete(h, (uint)sizeof(HistoryManager));
		}

		public uint Version() => Stack.Version;

		/// <summary>Undoes the last step into affected; returns its HistoryType, or -1 when there is none.</summary>
		public int Undo(Geometries* affected) => Stack.Undo(affected);

		public int Redo(Geometries* affected) => Stack.Redo(affected);
	}

	internal sealed unsafe class HistoryStack
	{
		sealed class Item
		{
			public Geometry* Geometry;
			public Layer* Layer;
			/// <summary>The other state of an updated or transformed geometry (null for append and delete).</summary>
			public Geometry* State;
		}

		sealed class Step
		{
			public int Id;
			public HistoryType Type;
			public readonly List<Item> Items = new List<Item>();
			public readonly List<Step> Steps = new List<Step>();
		}

		readonly List<Step> undo = new List<Step>(), redo = new List<Step>();
		Step block;
		int blockDepth, nextId = 1;
		internal uint Version;
		internal int ActiveUndoId = -1, ActiveRedoId = -1;

		internal int UndoCount => undo.Count;
		internal int RedoCount => redo.Count;
		internal int LastUndoId => undo.Count == 0 ? -1 : undo[undo.Count - 1].Id;
		internal int LastRedoId => redo.Count == 0 ? -1 : redo[redo.Count - 1].Id;

		internal void BeginBlock()
		{
			if (blockDepth++ == 0) block = new Step { Id = nextId++, Type = HistoryType.Block };
		}

		internal void EndBlock()
		{
			if (blockDepth == 0 || --blockDepth > 0) return;
			Step done = block;
			block = null;
			if (done.Steps.Count > 0) Push(done);
		}

		void Push(Step step)
		{
			Discard(redo, new HashSet<IntPtr>());
			redo.Clear();
			undo.Add(step);
			Version++;
		}

		void Record(HistoryType type, IEnumerable<IntPtr> geometries, Action<Item> apply)
		{
			var step = new Step { Id = nextId++, Type = type };
			foreach (IntPtr p in geometries)
			{
				var item = new Item { Geometry = (Geometry*)p, Layer = ((Geometry*)p)->TheLayer };
				if (type != HistoryType.Append && type != HistoryType.Delete) item.State = global::Module1.GeometryClone(item.Geometry);
				apply?.Invoke(item);
				step.Items.Add(item);
			}
			if (step.Items.Count == 0) return;
			if (block != null) block.Steps.Add(step);
			else Push(step);
		}

		internal static IEnumerable<IntPtr> Of(Geometries* list)
		{
			var items = new List<IntPtr>();
			for (int i = 0, n = list->Count(); i < n; i++) items.Add((IntPtr)(*list->GetGeometry((uint)i)));
			return items;
		}

		internal static IEnumerable<IntPtr> Of(Geometry* g) => new[] { (IntPtr)g };

		internal void Append(IEnumerable<IntPtr> geometries) => Record(HistoryType.Append, geometries, i => Attach(i));
		internal void Remove(IEnumerable<IntPtr> geometries) => Record(HistoryType.Delete, geometries, i => Detach(i));
		internal void Update(IEnumerable<IntPtr> geometries) => Record(HistoryType.Update, geometries, null);

		/// <summary>Records the earlier state of each geometry, then transforms it.</summary>
		internal void Transform(HistoryType type, IEnumerable<IntPtr> geometries, Action<IGeometry> transform) =>
			Record(type, geometries, i => transform(Models.ObjectFactory.Default.Invoke((SpatialLite.Object*)i.Geometry)));

		static void Attach(Item item)
		{
			if (item.Layer != null) Models.HostApplication.geoLayer_Add(item.Layer, item.Geometry);
		}

		static void Detach(Item item)
		{
			if (item.Layer != null) Models.HostApplication.geoLayer_Remove(item.Layer, item.Geometry);
		}

		/// <summary>Applies a step backwards (undo) or forwards (redo).</summary>
		static void Apply(Step step, bool back, List<IntPtr> affected)
		{
			if (step.Type == HistoryType.Block)
			{
				for (int i = 0; i < step.Steps.Count; i++) Apply(step.Steps[back ? step.Steps.Count - 1 - i : i], back, affected);
				return;
			}
			foreach (var item in step.Items)
			{
				if (step.Type == HistoryType.Append) { if (back) Detach(item); else Attach(item); }
				else if (step.Type == HistoryType.Delete) { if (back) Attach(item); else Detach(item); }
				else SwapState(item.Geometry, item.State);
				if (!affected.Contains((IntPtr)item.Geometry)) affected.Add((IntPtr)item.Geometry);
			}
		}

		int Move(List<Step> from, List<Step> to, bool back, Geometries* affected)
		{
			if (from.Count == 0) return -1;
			Step step = from[from.Count - 1];
			from.RemoveAt(from.Count - 1);
			var geometries = new List<IntPtr>();
			Apply(step, back, geometries);
			foreach (IntPtr g in geometries) affected->Add((Geometry*)g);
			to.Add(step);
			Version++;
			if (back) ActiveUndoId = step.Id; else ActiveRedoId = step.Id;
			return (int)step.Type;
		}

		internal int Undo(Geometries* affected) => Move(undo, redo, true, affected);
		internal int Redo(Geometries* affected) => Move(redo, undo, false, affected);

		/// <summary>Frees what dropped steps alone still hold: saved states, and appended or deleted geometries outside every layer.</summary>
		static void Discard(IEnumerable<Step> steps, HashSet<IntPtr> freed)
		{
			foreach (var step in steps)
			{
				Discard(step.Steps, freed);
				foreach (var item in step.Items)
				{
					if (item.State != null) global::Module1.GeometryDelete(item.State);
					item.State = null;
					if ((step.Type == HistoryType.Append || step.Type == HistoryType.Delete) && !freed.Contains((IntPtr)item.Geometry) && !InLayer(item.Geometry))
					{
						freed.Add((IntPtr)item.Geometry);
						global::Module1.GeometryDelete(item.Geometry);
					}
				}
			}
		}

		static bool InLayer(Geometry* g) => g->TheLayer != null && g->TheLayer->List(g->Type)->Contains(g);

		/// <summary>
		/// Exchanges the state of two records of one kind: everything but the object's identity (type, object id),
		/// its layer, selection, command and engine flags.
		/// </summary>
		internal static void SwapState(Geometry* a, Geometry* b)
		{
			int size = Models.HostApplication.geoGeometry_Size(a->Type);
			void Swap(int from, int to)
			{
				for (int i = from; i < to; i++)
				{
					byte t = ((byte*)a)[i];
					((byte*)a)[i] = ((byte*)b)[i];
					((byte*)b)[i] = t;
				}
			}
			Swap(8, 16);
			Swap(24, 32);
			Swap(40, 64);
			Swap(sizeof(Geometry), size);
		}

		internal void Clear()
		{
			var freed = new HashSet<IntPtr>();
			Discard(undo, freed);
			Discard(redo, freed);
			undo.Clear();
			redo.Clear();
		}
	}
}

internal static unsafe partial class Module1
{
	static BravaZa.GeoCAD.HistoryStack Steps(BravaZa.GeoCAD.HistoryManager* h) => h->Stack;

	internal static int hcm(BravaZa.GeoCAD.HistoryManager* h) => Steps(h).LastUndoId;
	internal static int hcn(BravaZa.GeoCAD.HistoryManager* h) => Steps(h).LastRedoId;
	internal static uint hco(BravaZa.GeoCAD.HistoryManager* h) => Steps(h).Version;
	internal static uint hdb(BravaZa.GeoCAD.HistoryManager* h) => (uint)Steps(h).UndoCount;
	internal static uint hdc(BravaZa.GeoCAD.HistoryManager* h) => (uint)Steps(h).RedoCount;
	internal static void hdd(BravaZa.GeoCAD.HistoryManager* h) => Steps(h).BeginBlock();
	internal static void hde(BravaZa.GeoCAD.HistoryManager* h) => Steps(h).EndBlock();
	internal static int hdf(BravaZa.GeoCAD.HistoryManager* h) => Steps(h).ActiveUndoId;
	internal static int hdg(BravaZa.GeoCAD.HistoryManager* h) => Steps(h).ActiveRedoId;

	/// <summary>Append: the geometries go into their layers (if not there yet) and the step is recorded.</summary>
	internal static void hcp(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometries* list) => Steps(h).Append(BravaZa.GeoCAD.HistoryStack.Of(list));
	internal static void hcp(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometry* g) => Steps(h).Append(BravaZa.GeoCAD.HistoryStack.Of(g));

	/// <summary>Update: records the current state of the geometries before the caller changes them.</summary>
	internal static void hcq(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometries* list) => Steps(h).Update(BravaZa.GeoCAD.HistoryStack.Of(list));
	internal static void hcq(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometry* g) => Steps(h).Update(BravaZa.GeoCAD.HistoryStack.Of(g));

	/// <summary>Remove: the geometries leave their layers and the step is recorded.</summary>
	internal static void hcu(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometries* list) => Steps(h).Remove(BravaZa.GeoCAD.HistoryStack.Of(list));
	internal static void hcu(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometry* g) => Steps(h).Remove(BravaZa.GeoCAD.HistoryStack.Of(g));

	internal static void hcv(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometries* list, BravaZa.GeoCAD.Types.Vertex2D* delta)
	{
		double dy = delta->Y, dx = delta->X;
		Steps(h).Transform(HistoryType.TransformMove, BravaZa.GeoCAD.HistoryStack.Of(list), g => g.Move(dy, dx, false));
	}

	internal static void hcw(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometries* list, BravaZa.GeoCAD.Types.Vertex2D* @ref, double angle)
	{
		var center = new BravaZa.GeoCAD.Models.Vertex2D(@ref->Y, @ref->X);
		Steps(h).Transform(HistoryType.TransformRotate, BravaZa.GeoCAD.HistoryStack.Of(list), g => g.Rotate(center, angle, false));
	}

	internal static void hcx(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometries* list, BravaZa.GeoCAD.Types.Vertex2D* @ref, double rate)
	{
		var center = new BravaZa.GeoCAD.Models.Vertex2D(@ref->Y, @ref->X);
		Steps(h).Transform(HistoryType.TransformScale, BravaZa.GeoCAD.HistoryStack.Of(list), g => g.Scale(center, rate, false));
	}

	/// <summary>Scale and rotation about ref, then the move by delta.</summary>
	internal static void hcy(BravaZa.GeoCAD.HistoryManager* h, BravaZa.GeoCAD.Geometries* list, BravaZa.GeoCAD.Types.Vertex2D* delta, BravaZa.GeoCAD.Types.Vertex2D* @ref, double angle, double scale)
	{
		var center = new BravaZa.GeoCAD.Models.Vertex2D(@ref->Y, @ref->X);
		double dy = delta->Y, dx = delta->X;
		Steps(h).Transform(HistoryType.TransformGraphics, BravaZa.GeoCAD.HistoryStack.Of(list), g =>
		{
			g.Scale(center, scale, false);
			g.Rotate(center, angle, false);
			g.Move(dy, dx, false);
		});
	}
}
