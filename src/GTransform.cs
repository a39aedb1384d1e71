using System.Runtime.CompilerServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using CFDatum = BravaZa.GeoCAD.Interfaces.IDatum;
using CGeometries = BravaZa.GeoCAD.Interfaces.INativeList<BravaZa.GeoCAD.Interfaces.IGeometry>;
using CGeometry = BravaZa.GeoCAD.Interfaces.IGeometry;
using CProject = BravaZa.GeoCAD.Interfaces.IProject;

namespace BravaZa.GeoCAD;

public static partial class GTransform
{
    /// <summary>
    /// Перепроецированиt всего проекта (list)
    /// </summary>
    /// <param name="project">Проект</param>
    /// <param name="list">Список геометрий</param>
    /// <param name="datum">Датум (эллипсоид)</param>
    /// <param name="history">Если true, занести действия в лог.</param>
    /// <returns>true, если успешно перепроецирован</returns>
    public static bool UtmToGeo(CProject project, CGeometries list, CFDatum datum, bool history)
    {
        unsafe
        {
            // Handles are reinterpreted as native structs; the wrappers must stay alive until the
            // native call returns or the pointers dangle.
            var pj = (Project*)project.Handle.ToPointer();
            var lst = (Geometries*)list.Handle.ToPointer();
            var dtm = (Datum*)datum.Handle.ToPointer();
            return Module1.htm(pj, lst, dtm, history);
        }
    }
    
    /// <summary>
    /// Перепроецирование из системы координат crs в географические градусы
    /// </summary>
    /// <param name="project">Проект</param>
    /// <param name="list">Список геометрий</param>
    /// <param name="crs">Исходная система координат</param>
    /// <param name="history">Если true, занести действия в лог.</param>
    /// <returns>В случае успеха true</returns>
    public static bool UtmToGeo(CProject project, CGeometries list, CrsSnapshot crs, bool history)
    {
        // Source is crs itself and target is its geographic-degrees form, so only the projection
        // changes and the datum stays the same.
        return Between(project, list, crs, crs.GeographicDegrees(), history);
    }

    /// <summary>
    /// Перепроецирование из градусов в метры
    /// </summary>
    /// <param name="project">Проект</param>
    /// <param name="list">Список геометрий</param>
    /// <param name="datum">Датум (эллипсоид)</param>
    /// <param name="history">Если true, занести действия в лог.</param>
    /// <returns>Если успешно - true</returns>
    public static bool GeoToUtm(CProject project, CGeometries list, CFDatum datum, bool history)
    {
        unsafe
        {
            var pj = (Project*)project.Handle.ToPointer();
            var lst = (Geometries*)list.Handle.ToPointer();
            var dtm = (Datum*)datum.Handle.ToPointer();
            return Module1.hdh(pj, lst, dtm, history);
        }
    }

    /// <summary>
    /// Перепроецирование из географических градусов в систему координат crs
    /// </summary>
    /// <param name="project">Проект</param>
    /// <param name="list">Список геометрий</param>
    /// <param name="crs">Система координат, в которую перепроецировать</param>
    /// <param name="history">Если true, занести действия в лог.</param>
    /// <returns>Если успешно - true</returns>
    public static bool GeoToUtm(CProject project, CGeometries list, CrsSnapshot crs, bool history)
    {
        // Reverse of the degree conversion: source is the geographic form of crs, target is crs.
        return Between(project, list, crs.GeographicDegrees(), crs, history);
    }
    
    /// <summary>
    /// Перепроецирование из оного DOM и зоны в другую DOM и зону
    /// </summary>
    /// <param name="project">Проект, в котором переделаны геометрии</param>
    /// <param name="list">Список геометрий, которые будут перепроецированы.</param>
    /// <param name="_old">Зона и DOM перед перепроецированием</param>
    /// <param name="_new">Зона и DOM, которые требуется получить после перепроецирования</param>
    /// <param name="history">Если true, занести действия в лог.</param>
    /// <returns>Если успешно - true</returns>
    public static bool Slice(CProject project, CGeometries list, CFDatum _old, CFDatum _new, bool history)
    {
        unsafe
        {
            var pj = (Project*)project.Handle.ToPointer();
            var lst = (Geometries*)list.Handle.ToPointer();
            var old = (Datum*)_old.Handle.ToPointer();
            var neu = (Datum*)_new.Handle.ToPointer();
            // Old datum goes before the new one; swapping them reprojects in the opposite
            // direction.
            return Module1.hdt(pj, lst, old, neu, history);
        }
    }
    /// <summary>
    /// Перепроецирование из одной DOM и зоны в другую DOM и зону
    /// </summary>
    /// <param name="project">проект, в котором переделаны геометрии</param>
    /// <param name="list">список геометрий, которые будут перепроецированы.</param>
    /// <param name="source">зона и DOM перед перепроецированием</param>
    /// <param name="target">зона и DOM, которые требуется получить после перепроецирования</param>
    /// <param name="history">если true, занести действия в лог.</param>
    /// <returns>если успешно - true</returns>
    public static bool Slice(CProject project, CGeometries list, CrsSnapshot source,CrsSnapshot target, bool history)
    {
        // Snapshot overloads all route through Between, so logging and failure handling follow
        // that one path.
        return Between(project, list, source, target, history);
    }

    /// <summary>
    /// Converts one vertex in place from zone metres to geographic degrees, using the zone and
    /// ellipsoid held by the datum handle.
    /// </summary>
    public static void UTMToGeographic(IVertex2D vertex, CFDatum datum)
    {
        unsafe
        {
            var ptyVertex = (BravaZa.GeoCAD.Types.Vertex2D*)vertex.VertexHandle.ToPointer();
            var dtm = (Datum*)datum.Handle.ToPointer();
            Module1.hgr(dtm, ptyVertex);
        }
    }

    /// <summary>
    /// Same conversion with the datum given as raw values; note the native call takes dom before
    /// slice here, while GeographicToUTM takes slice before DOM in its own parameter list.
    /// </summary>
    public static void UTMToGeographic(IVertex2D vertex, int dom, int slice, double major, double minor)
    {
        unsafe
        {
            var ptyVertex = (BravaZa.GeoCAD.Types.Vertex2D*)vertex.VertexHandle.ToPointer();
            Module1.hgr(dom, slice, major, minor, ptyVertex);
        }
    }

    /// <summary>
    /// Converts one vertex in place from geographic degrees to zone metres for the datum's zone and
    /// ellipsoid.
    /// </summary>
    public static void GeographicToUTM(IVertex2D vertex, CFDatum datum)
    {
        unsafe
        {
            var ptyVertex = (BravaZa.GeoCAD.Types.Vertex2D*)vertex.VertexHandle.ToPointer();
            var dtm = (Datum*)datum.Handle.ToPointer();
            Module1.hon(ptyVertex, dtm);
        }
    }

    /// <summary>
    /// Parameter order is slice, DOM, but the native call receives DOM first; callers must pass
    /// arguments by this signature, not the native one.
    /// </summary>
    public static void GeographicToUTM(IVertex2D vertex, int slice, int DOM, double major, double minor)
    {
        unsafe
        {
            var ptyVertex = (BravaZa.GeoCAD.Types.Vertex2D*)vertex.VertexHandle.ToPointer();
            Module1.hon(ptyVertex, DOM, slice, major, minor);
        }
    }

    /// <summary>
    /// Reprojects the geometries of the list from the source CRS to the target CRS (ProjNET); with history
    /// the change can be undone.
    /// </summary>
    public static bool Between(CProject project, CGeometries list, CrsSnapshot source, CrsSnapshot target, bool history)
    {
        unsafe
        {
            var pj = (Project*)project.Handle.ToPointer();
            var lst = (Geometries*)list.Handle.ToPointer();
            var result = Crs.Apply(pj, lst, &source.Native->Crs, &target.Native->Crs, history);
            System.GC.KeepAlive(source);
            System.GC.KeepAlive(target);
            return result;
        }
    }
}
