/*
 * Holds the settings of a geometry search and a list of matches backed by native memory. Execute
 * passes the query text, type and layer flags to the owning project, which fills that list. Select
 * and Focus then choose a match by index. The single tracked SelectedGeometry keeps the owner's
 * SelectedPolygons in step: the previous polygon is removed before a new one is added. Reset
 * restores the default settings, empties the list and drops the selection.
 */
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using System;

namespace BravaZa.GeoCAD.Models
{
    internal class FilterGeometryContainer : IFilterGeometry
    {
        private INativeList<IGeometry> result;
        private IProject Owner;
        private IGeometry SelectedGeometry;

        private ObjectQuery queryType;

        private string queryText;

        private double padding;

        private bool focusGeometry;

        private bool searchInvisibleLayers;

        private bool inScreen;

        public unsafe FilterGeometryContainer(IProject owner)
        {
            Owner = owner;
            FocusGeometry = true;

            // Allocates 16 native bytes and initializes them only when the allocation is non-null;
            // if initialization throws, the block is freed and the exception rethrown.
            var memory = (BravaZa.GeoCAD.Geometries*)Module1.@new(16u);
            BravaZa.GeoCAD.Geometries* wrapper;
            try
            {
                wrapper = memory != null ? Module1.grr(memory, 0) : null;
            }
            catch
            {
                Module1.delete(memory, 16u);
                throw;
            }
            // The default factory turns native entries into managed IGeometry objects each time
            // the list is read.
            result = new Geometries<IGeometry>(wrapper, (IObjectFactory<IGeometry>)ObjectFactory.Default);

            // Reset must follow the assignment of result, because it calls result.Clear().
            Reset();
            GC.KeepAlive(this);
        }

        public virtual ObjectQuery QueryType
        {
            get => queryType;
            set => queryType = value;
        }

        public virtual string QueryText
        {
            get => queryText;
            set => queryText = value;
        }

        public virtual double Padding
        {
            get => padding;
            set => padding = value;
        }

        public virtual bool FocusGeometry
        {
            get => focusGeometry;
            set => focusGeometry = value;
        }

        public virtual bool SearchInvisibleLayers
        {
            get => searchInvisibleLayers;
            set => searchInvisibleLayers = value;
        }

        public virtual bool InScreen
        {
            get => inScreen;
            set => inScreen = value;
        }

        public virtual INativeList<IGeometry> Result => result;

        /// <summary>
        /// Padding and FocusGeometry are not passed to the owner; they affect only Focus.
        /// </summary>
        public bool Execute() => Owner.FilterGeometry(result, QueryText, QueryType, SearchInvisibleLayers, InScreen);

        public virtual void Reset()
        {
            QueryType = ObjectQuery.Point | ObjectQuery.Polygon | ObjectQuery.Text;
            Padding = 2.5;
            FocusGeometry = true;
            QueryText = string.Empty;

            // A polygon picked earlier is taken out of the owner's selection before the list is
            // cleared, so no removed match stays selected.
            if (SelectedGeometry?.Type == ObjectType.Polygon)
                Owner.SelectedPolygons.Remove((IPolygon3D)SelectedGeometry);

            result.Clear();
            SelectedGeometry = null;
        }

        /// <summary>
        /// Selects the match and, when FocusGeometry is set, zooms the view to it with Padding.
        /// </summary>
        public virtual void Focus(int index)
        {
            Select(index);
            // An index of -1 only clears the selection. For example, Focus(3) with FocusGeometry
            // true selects result[3] and fits the view to its extent with the default padding of
            // 2.5.
            if (index == -1 || !FocusGeometry)
                return;
            Owner.ActiveRenderer.SetViewPort(result[index].Extent, Padding, true);
            Owner.ActiveControl.UpdateDraw();
        }

        public virtual void Select(int index)
        {
            // Only polygons enter SelectedPolygons, so other geometry types just replace
            // SelectedGeometry.
            if (SelectedGeometry?.Type == ObjectType.Polygon)
                Owner.SelectedPolygons.Remove((IPolygon3D)SelectedGeometry);

            // -1 means deselect and forces a redraw; the other branch does not redraw.
            if (index == -1)
            {
                SelectedGeometry = null;
                Owner.ActiveControl.UpdateDraw();
            }
            else
            {
                var geo = result[index];
                SelectedGeometry = geo;
                if (geo.Type == ObjectType.Polygon)
                {
                    Owner.SelectedPolygons.Add((IPolygon3D)SelectedGeometry);
                }
            }
        }
    }
}
