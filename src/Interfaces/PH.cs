/*
 * Declares plain data records for drawing, reporting, vertical profiles and superelevation of an
 * alignment, plus four small managed types that wrap native engine objects or compare vertices.
 * Each record class keeps private fields behind get/set properties that store values as given,
 * with no validation and no link between related fields. Any consistency between them is left to
 * the code that fills them, and any defaults come from a constructor. Every bool property is
 * marshaled as a single byte, so the records can cross to native code. GeometryTextFilter owns a
 * native pointer and frees it on Dispose, while SymbolStyle and LineType only expose their
 * pointers and read names through them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Interfaces
{
    /// <summary>
    /// Settings bag for drawing an alignment: nine draw switches, the label side, four sizes, two
    /// digit counts and six layer names. Setters store values unchecked, so a zero or negative
    /// StationInterval, TextHeightMillimetres or digit count is kept as given, and any limit must
    /// be applied by whatever reads these settings.
    /// </summary>
    public sealed class AlignmentCadParameters
    {
        /// <summary>
        /// Each backing field is read and written only through the property of the same name. A new
        /// setting therefore needs a field, a property and, if it should not start at the type's
        /// default, an assignment in the constructor.
        /// </summary>
        private bool drawLines;
        private bool drawArcs;
        private bool drawSpirals;
        private bool drawStationTexts;
        private bool drawStationTicks;
        private bool drawEndpoints;
        private bool drawElementJoints;
        private bool drawSomeTexts;
        private bool drawCurveTexts;
        private bool labelsOnLeft;
        /// <summary>
        /// Set to 100 by the constructor; a double, so fractional intervals are stored exactly as
        /// given.
        /// </summary>
        private double stationInterval;
        private double textHeightMillimetres;
        private double labelGapMillimetres;
        private double tickLengthMillimetres;
        /// <summary>
        /// The two digit counts are ints that start at 3; nothing here rejects a negative count.
        /// </summary>
        private int stationDigits;
        private int lengthDigits;
        /// <summary>
        /// No layer name is assigned in the constructor, so all six start null, and readers must
        /// handle null until a caller sets them.
        /// </summary>
        private string lineLayerName;
        private string arcLayerName;
        private string spiralLayerName;
        private string stationLayerName;
        private string someLayerName;
        private string curveLayerName;

        public bool DrawLines
        {
            // MarshalAs U1 makes the runtime pass this bool to native code as one byte (0 or 1)
            // instead of the default four-byte Win32 BOOL. The attribute sits on both the getter's
            // return and the setter's parameter of every bool property in this file, so both
            // directions use the same size.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawLines;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawLines = value;
            }
        }

        public bool DrawArcs
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawArcs;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawArcs = value;
            }
        }

        public bool DrawSpirals
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawSpirals;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawSpirals = value;
            }
        }

        public bool DrawStationTexts
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawStationTexts;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawStationTexts = value;
            }
        }

        public bool DrawStationTicks
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawStationTicks;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawStationTicks = value;
            }
        }

        public bool DrawEndpoints
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawEndpoints;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawEndpoints = value;
            }
        }

        /// <summary>
        /// The only draw switch the constructor leaves alone, so a fresh object reports false here
        /// and true for the other eight.
        /// </summary>
        public bool DrawElementJoints
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawElementJoints;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawElementJoints = value;
            }
        }

        public bool DrawSomeTexts
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawSomeTexts;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawSomeTexts = value;
            }
        }

        public bool DrawCurveTexts
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.drawCurveTexts;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.drawCurveTexts = value;
            }
        }

        /// <summary>
        /// Starts true from the constructor; it is a single flag, so there is no separate setting
        /// for the other side.
        /// </summary>
        public bool LabelsOnLeft
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.labelsOnLeft;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.labelsOnLeft = value;
            }
        }

        /// <summary>
        /// Stored unchanged; with the default of 100 a reader gets 100 until a caller assigns
        /// something else.
        /// </summary>
        public double StationInterval
        {
            get
            {
                return this.stationInterval;
            }
            set
            {
                this.stationInterval = value;
            }
        }

        /// <summary>
        /// One of three millimetre-named sizes; the constructor gives them 1.5 for text height and
        /// 2 each for label gap and tick length.
        /// </summary>
        public double TextHeightMillimetres
        {
            get
            {
                return this.textHeightMillimetres;
            }
            set
            {
                this.textHeightMillimetres = value;
            }
        }

        public double LabelGapMillimetres
        {
            get
            {
                return this.labelGapMillimetres;
            }
            set
            {
                this.labelGapMillimetres = value;
            }
        }

        public double TickLengthMillimetres
        {
            get
            {
                return this.tickLengthMillimetres;
            }
            set
            {
                this.tickLengthMillimetres = value;
            }
        }

        public int StationDigits
        {
            get
            {
                return this.stationDigits;
            }
            set
            {
                this.stationDigits = value;
            }
        }

        public int LengthDigits
        {
            get
            {
                return this.lengthDigits;
            }
            set
            {
                this.lengthDigits = value;
            }
        }

        public string LineLayerName
        {
            get
            {
                return this.lineLayerName;
            }
            set
            {
                this.lineLayerName = value;
            }
        }

        public string ArcLayerName
        {
            get
            {
                return this.arcLayerName;
            }
            set
            {
                this.arcLayerName = value;
            }
        }

        public string SpiralLayerName
        {
            get
            {
                return this.spiralLayerName;
            }
            set
            {
                this.spiralLayerName = value;
            }
        }

        public string StationLayerName
        {
            get
            {
                return this.stationLayerName;
            }
            set
            {
                this.stationLayerName = value;
            }
        }

        public string SomeLayerName
        {
            get
            {
                return this.someLayerName;
            }
            set
            {
                this.someLayerName = value;
            }
        }

        public string CurveLayerName
        {
            get
            {
                return this.curveLayerName;
            }
            set
            {
                this.curveLayerName = value;
            }
        }

        /// <summary>
        /// Fills in the starting values. DrawLines, DrawArcs, DrawSpirals, DrawStationTexts,
        /// DrawStationTicks, DrawEndpoints, DrawSomeTexts, DrawCurveTexts and LabelsOnLeft become
        /// true. StationInterval becomes 100, TextHeightMillimetres 1.5, LabelGapMillimetres and
        /// TickLengthMillimetres 2, and both digit counts 3. DrawElementJoints keeps false and the
        /// layer names keep null.
        /// </summary>
        public AlignmentCadParameters()
        {
            this.drawLines = true;
            this.drawArcs = true;
            this.drawSpirals = true;
            this.drawStationTexts = true;
            this.drawStationTicks = true;
            this.drawEndpoints = true;
            this.drawSomeTexts = true;
            this.drawCurveTexts = true;
            this.labelsOnLeft = true;
            this.stationInterval = 100;
            this.textHeightMillimetres = 1.5;
            this.labelGapMillimetres = 2;
            this.tickLengthMillimetres = 2;
            this.stationDigits = 3;
            this.lengthDigits = 3;
        }
    }

    /// <summary>
    /// Record for one input point: an identifier string, X/Y/Z coordinates, Radius and the GL1,
    /// GL2, Speed, Dever, DevL1, DevL2, DevInside1 and DevInside2 values. Nothing here computes or
    /// checks them, and any relation between the fields is up to the code that fills and reads the
    /// record.
    /// </summary>
    public sealed class AlignmentSomePoint
    {
        /// <summary>
        /// Null until set; nothing here checks that two points hold different No strings.
        /// </summary>
        private string no;
        private double x;
        private double y;
        private double z;
        /// <summary>
        /// Starts at 0, like every number in this class except the two DevInside values; the class
        /// has no separate flag to tell an assigned 0 from an untouched one.
        /// </summary>
        private double radius;
        private double gl1;
        private double gl2;
        private double speed;
        private double dever;
        private double devL1;
        private double devL2;
        /// <summary>
        /// The constructor sets this field and devInside2 to -1, so these two are the only numbers
        /// in the record that do not start at 0.
        /// </summary>
        private double devInside1;
        private double devInside2;

        public string No
        {
            get
            {
                return this.no;
            }
            set
            {
                this.no = value;
            }
        }

        public double X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }

        public double Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }

        public double Z
        {
            get
            {
                return this.z;
            }
            set
            {
                this.z = value;
            }
        }

        public double Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
            }
        }

        public double GL1
        {
            get
            {
                return this.gl1;
            }
            set
            {
                this.gl1 = value;
            }
        }

        public double GL2
        {
            get
            {
                return this.gl2;
            }
            set
            {
                this.gl2 = value;
            }
        }

        public double Speed
        {
            get
            {
                return this.speed;
            }
            set
            {
                this.speed = value;
            }
        }

        public double Dever
        {
            get
            {
                return this.dever;
            }
            set
            {
                this.dever = value;
            }
        }

        public double DevL1
        {
            get
            {
                return this.devL1;
            }
            set
            {
                this.devL1 = value;
            }
        }

        public double DevL2
        {
            get
            {
                return this.devL2;
            }
            set
            {
                this.devL2 = value;
            }
        }

        public double DevInside1
        {
            get
            {
                return this.devInside1;
            }
            set
            {
                this.devInside1 = value;
            }
        }

        public double DevInside2
        {
            get
            {
                return this.devInside2;
            }
            set
            {
                this.devInside2 = value;
            }
        }

        /// <summary>
        /// Assigns only the two DevInside fields. An untouched point therefore reads -1 from
        /// DevInside1 and DevInside2, 0 from every other numeric property and null from No.
        /// </summary>
        public AlignmentSomePoint()
        {
            this.devInside1 = -1;
            this.devInside2 = -1;
        }
    }

    /// <summary>
    /// Record for one geometric piece of an alignment: its Kind, Length, start and end stations,
    /// start and end coordinates, and an int index back to a source point. The fields are
    /// independent. For example, setting StartStation to 200 and Length to 50 leaves EndStation at
    /// whatever was stored, not 250, so the caller must keep them in step.
    /// </summary>
    public sealed class AlignmentElement
    {
        /// <summary>
        /// The enum defaults to its zero value until assigned; Kind places no limit on which other
        /// fields may be set.
        /// </summary>
        private AlignmentElementKind kind;
        private double length;
        private double startStation;
        private double endStation;
        private double startX;
        private double startY;
        private double startZ;
        private double endX;
        private double endY;
        private double endZ;
        /// <summary>
        /// An int index that defaults to 0, the same value as a real first index, so an element
        /// built without setting it cannot be told apart by this field from one that refers to the
        /// first point.
        /// </summary>
        private int sourceSomeIndex;

        public AlignmentElementKind Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }
        }

        public double Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
            }
        }

        public double StartStation
        {
            get
            {
                return this.startStation;
            }
            set
            {
                this.startStation = value;
            }
        }

        public double EndStation
        {
            get
            {
                return this.endStation;
            }
            set
            {
                this.endStation = value;
            }
        }

        public double StartX
        {
            get
            {
                return this.startX;
            }
            set
            {
                this.startX = value;
            }
        }

        public double StartY
        {
            get
            {
                return this.startY;
            }
            set
            {
                this.startY = value;
            }
        }

        public double StartZ
        {
            get
            {
                return this.startZ;
            }
            set
            {
                this.startZ = value;
            }
        }

        public double EndX
        {
            get
            {
                return this.endX;
            }
            set
            {
                this.endX = value;
            }
        }

        public double EndY
        {
            get
            {
                return this.endY;
            }
            set
            {
                this.endY = value;
            }
        }

        public double EndZ
        {
            get
            {
                return this.endZ;
            }
            set
            {
                this.endZ = value;
            }
        }

        public int SourceSomeIndex
        {
            get
            {
                return this.sourceSomeIndex;
            }
            set
            {
                this.sourceSomeIndex = value;
            }
        }
    }

    /// <summary>
    /// Wider per-element record for reports. It repeats the kind, index, coordinates, stations and
    /// length of AlignmentElement, and adds a center, three angles, two radii, three spiral values,
    /// a tangent point with in and out lengths, Turn and three flags. The two classes are separate
    /// types, so values pass between them only by copying properties one by one.
    /// </summary>
    public sealed class AlignmentReportElement
    {
        private AlignmentElementKind kind;
        private int sourceSomeIndex;
        private double startX;
        private double startY;
        private double startZ;
        private double endX;
        private double endY;
        private double endZ;
        /// <summary>
        /// The center coordinates and HasCenter are stored separately: writing CenterX does not set
        /// HasCenter, and clearing HasCenter does not reset the coordinates.
        /// </summary>
        private double centerX;
        private double centerY;
        private double centerZ;
        private double startStation;
        private double endStation;
        private double length;
        /// <summary>
        /// All three angle fields carry the Grad suffix; they are stored without conversion or
        /// normalization, so a value beyond one full turn or below zero is kept unchanged.
        /// </summary>
        private double startBearingGrad;
        private double endBearingGrad;
        private double deflectionGrad;
        /// <summary>
        /// Separate start and end radii let one element carry two different values; the class does
        /// not require them to match or to differ.
        /// </summary>
        private double startRadius;
        private double endRadius;
        /// <summary>
        /// The three spiral values can be set whatever Kind holds; nothing clears them when Kind
        /// changes.
        /// </summary>
        private double spiralA;
        private double spiralShift;
        private double spiralTangentOffset;
        /// <summary>
        /// Tangent point and the two tangent lengths are plain doubles; their use is signalled only
        /// by HasTangentIntersection, which the caller must set alongside them.
        /// </summary>
        private double tangentX;
        private double tangentY;
        private double tangentZ;
        private double tangentIn;
        private double tangentOut;
        private bool hasTangentIntersection;
        /// <summary>
        /// An int with no range check. AlignmentReportSome and SuperelevationCurve also carry an
        /// int Turn, but no shared type makes the three use the same values.
        /// </summary>
        private int turn;
        private bool hasCenter;
        private bool hasSpiralShift;

        public AlignmentElementKind Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }
        }

        public int SourceSomeIndex
        {
            get
            {
                return this.sourceSomeIndex;
            }
            set
            {
                this.sourceSomeIndex = value;
            }
        }

        public double StartX
        {
            get
            {
                return this.startX;
            }
            set
            {
                this.startX = value;
            }
        }

        public double StartY
        {
            get
            {
                return this.startY;
            }
            set
            {
                this.startY = value;
            }
        }

        public double StartZ
        {
            get
            {
                return this.startZ;
            }
            set
            {
                this.startZ = value;
            }
        }

        public double EndX
        {
            get
            {
                return this.endX;
            }
            set
            {
                this.endX = value;
            }
        }

        public double EndY
        {
            get
            {
                return this.endY;
            }
            set
            {
                this.endY = value;
            }
        }

        public double EndZ
        {
            get
            {
                return this.endZ;
            }
            set
            {
                this.endZ = value;
            }
        }

        public double CenterX
        {
            get
            {
                return this.centerX;
            }
            set
            {
                this.centerX = value;
            }
        }

        public double CenterY
        {
            get
            {
                return this.centerY;
            }
            set
            {
                this.centerY = value;
            }
        }

        public double CenterZ
        {
            get
            {
                return this.centerZ;
            }
            set
            {
                this.centerZ = value;
            }
        }

        public double StartStation
        {
            get
            {
                return this.startStation;
            }
            set
            {
                this.startStation = value;
            }
        }

        public double EndStation
        {
            get
            {
                return this.endStation;
            }
            set
            {
                this.endStation = value;
            }
        }

        public double Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
            }
        }

        public double StartBearingGrad
        {
            get
            {
                return this.startBearingGrad;
            }
            set
            {
                this.startBearingGrad = value;
            }
        }

        public double EndBearingGrad
        {
            get
            {
                return this.endBearingGrad;
            }
            set
            {
                this.endBearingGrad = value;
            }
        }

        public double DeflectionGrad
        {
            get
            {
                return this.deflectionGrad;
            }
            set
            {
                this.deflectionGrad = value;
            }
        }

        public double StartRadius
        {
            get
            {
                return this.startRadius;
            }
            set
            {
                this.startRadius = value;
            }
        }

        public double EndRadius
        {
            get
            {
                return this.endRadius;
            }
            set
            {
                this.endRadius = value;
            }
        }

        public double SpiralA
        {
            get
            {
                return this.spiralA;
            }
            set
            {
                this.spiralA = value;
            }
        }

        public double SpiralShift
        {
            get
            {
                return this.spiralShift;
            }
            set
            {
                this.spiralShift = value;
            }
        }

        public double SpiralTangentOffset
        {
            get
            {
                return this.spiralTangentOffset;
            }
            set
            {
                this.spiralTangentOffset = value;
            }
        }

        public double TangentX
        {
            get
            {
                return this.tangentX;
            }
            set
            {
                this.tangentX = value;
            }
        }

        public double TangentY
        {
            get
            {
                return this.tangentY;
            }
            set
            {
                this.tangentY = value;
            }
        }

        public double TangentZ
        {
            get
            {
                return this.tangentZ;
            }
            set
            {
                this.tangentZ = value;
            }
        }

        public double TangentIn
        {
            get
            {
                return this.tangentIn;
            }
            set
            {
                this.tangentIn = value;
            }
        }

        public double TangentOut
        {
            get
            {
                return this.tangentOut;
            }
            set
            {
                this.tangentOut = value;
            }
        }

        public bool HasTangentIntersection
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasTangentIntersection;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasTangentIntersection = value;
            }
        }

        public int Turn
        {
            get
            {
                return this.turn;
            }
            set
            {
                this.turn = value;
            }
        }

        public bool HasCenter
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasCenter;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasCenter = value;
            }
        }

        public bool HasSpiralShift
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasSpiralShift;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasSpiralShift = value;
            }
        }
    }

    /// <summary>
    /// Report record for one input point. It keeps nine of the values of AlignmentSomePoint (No, X,
    /// Y, Z, Radius, GL1, GL2, Speed, Dever) and leaves out the four Dev values. It adds a
    /// deflection angle, tangent lengths, arc and curve lengths, a bisector, a station range, Turn
    /// and three flags.
    /// </summary>
    public sealed class AlignmentReportSome
    {
        private string no;
        private double x;
        private double y;
        private double z;
        private double radius;
        private double gl1;
        private double gl2;
        private double speed;
        private double dever;
        private double deflectionGrad;
        private double tangentIn;
        private double tangentOut;
        /// <summary>
        /// ArcLength and CurveLength are two independent doubles; nothing here relates one to the
        /// other or to the station range below.
        /// </summary>
        private double arcLength;
        private double curveLength;
        private double bisector;
        /// <summary>
        /// StartStation and EndStation are stored as given; the class does not require EndStation
        /// to be greater than StartStation.
        /// </summary>
        private double startStation;
        private double endStation;
        private int turn;
        /// <summary>
        /// The three Has flags default to false and are not tied to the values they sit beside, so
        /// each must be set by the code that fills the matching value.
        /// </summary>
        private bool hasAngle;
        private bool hasCurve;
        private bool hasBisector;

        public string No
        {
            get
            {
                return this.no;
            }
            set
            {
                this.no = value;
            }
        }

        public double X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }

        public double Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }

        public double Z
        {
            get
            {
                return this.z;
            }
            set
            {
                this.z = value;
            }
        }

        public double Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
            }
        }

        public double GL1
        {
            get
            {
                return this.gl1;
            }
            set
            {
                this.gl1 = value;
            }
        }

        public double GL2
        {
            get
            {
                return this.gl2;
            }
            set
            {
                this.gl2 = value;
            }
        }

        public double Speed
        {
            get
            {
                return this.speed;
            }
            set
            {
                this.speed = value;
            }
        }

        public double Dever
        {
            get
            {
                return this.dever;
            }
            set
            {
                this.dever = value;
            }
        }

        public double DeflectionGrad
        {
            get
            {
                return this.deflectionGrad;
            }
            set
            {
                this.deflectionGrad = value;
            }
        }

        public double TangentIn
        {
            get
            {
                return this.tangentIn;
            }
            set
            {
                this.tangentIn = value;
            }
        }

        public double TangentOut
        {
            get
            {
                return this.tangentOut;
            }
            set
            {
                this.tangentOut = value;
            }
        }

        public double ArcLength
        {
            get
            {
                return this.arcLength;
            }
            set
            {
                this.arcLength = value;
            }
        }

        public double CurveLength
        {
            get
            {
                return this.curveLength;
            }
            set
            {
                this.curveLength = value;
            }
        }

        public double Bisector
        {
            get
            {
                return this.bisector;
            }
            set
            {
                this.bisector = value;
            }
        }

        public double StartStation
        {
            get
            {
                return this.startStation;
            }
            set
            {
                this.startStation = value;
            }
        }

        public double EndStation
        {
            get
            {
                return this.endStation;
            }
            set
            {
                this.endStation = value;
            }
        }

        public int Turn
        {
            get
            {
                return this.turn;
            }
            set
            {
                this.turn = value;
            }
        }

        public bool HasAngle
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasAngle;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasAngle = value;
            }
        }

        public bool HasCurve
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasCurve;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasCurve = value;
            }
        }

        public bool HasBisector
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasBisector;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasBisector = value;
            }
        }
    }

    /// <summary>
    /// Groups report elements by three int indices plus SourceSomeIndex. All start at 0, and
    /// nothing checks that FirstElement, ArcElement and LastElement are in order or within the
    /// length of any element array.
    /// </summary>
    public sealed class AlignmentReportCurve
    {
        private int firstElement;
        private int arcElement;
        private int lastElement;
        private int sourceSomeIndex;
        /// <summary>
        /// PIX, PIY and PIZ start at 0 and HasPI at false; setting the coordinates does not set the
        /// flag.
        /// </summary>
        private double pix;
        private double piy;
        private double piz;
        private bool hasPI;

        public int FirstElement
        {
            get
            {
                return this.firstElement;
            }
            set
            {
                this.firstElement = value;
            }
        }

        public int ArcElement
        {
            get
            {
                return this.arcElement;
            }
            set
            {
                this.arcElement = value;
            }
        }

        public int LastElement
        {
            get
            {
                return this.lastElement;
            }
            set
            {
                this.lastElement = value;
            }
        }

        public int SourceSomeIndex
        {
            get
            {
                return this.sourceSomeIndex;
            }
            set
            {
                this.sourceSomeIndex = value;
            }
        }

        public double PIX
        {
            get
            {
                return this.pix;
            }
            set
            {
                this.pix = value;
            }
        }

        public double PIY
        {
            get
            {
                return this.piy;
            }
            set
            {
                this.piy = value;
            }
        }

        public double PIZ
        {
            get
            {
                return this.piz;
            }
            set
            {
                this.piz = value;
            }
        }

        public bool HasPI
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasPI;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasPI = value;
            }
        }
    }

    /// <summary>
    /// Holds one station with a Left and a Right double. SuperelevationSlopes has the same three
    /// fields but is a separate type, so converting between them means copying each property.
    /// </summary>
    public sealed class AlignmentReportSlope
    {
        private double station;
        private double left;
        private double right;

        public double Station
        {
            get
            {
                return this.station;
            }
            set
            {
                this.station = value;
            }
        }

        public double Left
        {
            get
            {
                return this.left;
            }
            set
            {
                this.left = value;
            }
        }

        public double Right
        {
            get
            {
                return this.right;
            }
            set
            {
                this.right = value;
            }
        }
    }

    /// <summary>
    /// One station with X and Y and an optional elevation. HasElevation, Elevation and
    /// ElevationStatus are three independent fields, and ElevationStatus is null until assigned.
    /// </summary>
    public sealed class AlignmentReportStation
    {
        private double station;
        private double x;
        private double y;
        private bool hasElevation;
        private double elevation;
        private string elevationStatus;

        public double Station
        {
            get
            {
                return this.station;
            }
            set
            {
                this.station = value;
            }
        }

        public double X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }

        public double Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }

        public bool HasElevation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasElevation;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasElevation = value;
            }
        }

        public double Elevation
        {
            get
            {
                return this.elevation;
            }
            set
            {
                this.elevation = value;
            }
        }

        public string ElevationStatus
        {
            get
            {
                return this.elevationStatus;
            }
            set
            {
                this.elevationStatus = value;
            }
        }
    }

    /// <summary>
    /// One row of a profile report: two strings, Point and Info, a station, an elevation, and
    /// incoming and outgoing grades that each have their own flag.
    /// </summary>
    public sealed class AlignmentProfileReportRow
    {
        private string point;
        private string info;
        private double station;
        private double elevation;
        /// <summary>
        /// Each grade has its own bool; the class never sets a flag from its grade, so a caller
        /// writing GradeIn must also write HasGradeIn.
        /// </summary>
        private double gradeIn;
        private double gradeOut;
        private bool hasGradeIn;
        private bool hasGradeOut;

        public string Point
        {
            get
            {
                return this.point;
            }
            set
            {
                this.point = value;
            }
        }

        public string Info
        {
            get
            {
                return this.info;
            }
            set
            {
                this.info = value;
            }
        }

        public double Station
        {
            get
            {
                return this.station;
            }
            set
            {
                this.station = value;
            }
        }

        public double Elevation
        {
            get
            {
                return this.elevation;
            }
            set
            {
                this.elevation = value;
            }
        }

        public double GradeIn
        {
            get
            {
                return this.gradeIn;
            }
            set
            {
                this.gradeIn = value;
            }
        }

        public double GradeOut
        {
            get
            {
                return this.gradeOut;
            }
            set
            {
                this.gradeOut = value;
            }
        }

        public bool HasGradeIn
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasGradeIn;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasGradeIn = value;
            }
        }

        public bool HasGradeOut
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.hasGradeOut;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.hasGradeOut = value;
            }
        }
    }

    /// <summary>
    /// Top-level container for a report: a name, a superelevation flag, a normal crown value and
    /// four arrays. Each array is null until assigned, and each getter returns the stored array
    /// itself, so a caller that changes an element changes the report's data and must check for
    /// null before looping.
    /// </summary>
    public sealed class AlignmentReportData
    {
        private string name;
        private bool superelevationDefined;
        private double normalCrown;
        /// <summary>
        /// The setter stores the array reference passed in; later changes the caller makes to that
        /// array show up through Slopes.
        /// </summary>
        private AlignmentReportSlope[] slopes;
        private AlignmentReportElement[] elements;
        /// <summary>
        /// Elements and curves refer back into this array only through int indices; nothing here
        /// checks those indices against its length.
        /// </summary>
        private AlignmentReportSome[] somes;
        private AlignmentReportCurve[] curves;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public bool SuperelevationDefined
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.superelevationDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.superelevationDefined = value;
            }
        }

        public double NormalCrown
        {
            get
            {
                return this.normalCrown;
            }
            set
            {
                this.normalCrown = value;
            }
        }

        public AlignmentReportSlope[] Slopes
        {
            get
            {
                return this.slopes;
            }
            set
            {
                this.slopes = value;
            }
        }

        public AlignmentReportElement[] Elements
        {
            get
            {
                return this.elements;
            }
            set
            {
                this.elements = value;
            }
        }

        public AlignmentReportSome[] Somes
        {
            get
            {
                return this.somes;
            }
            set
            {
                this.somes = value;
            }
        }

        public AlignmentReportCurve[] Curves
        {
            get
            {
                return this.curves;
            }
            set
            {
                this.curves = value;
            }
        }
    }

    /// <summary>
    /// One vertical profile point: station, elevation, curve length, circular radius, a curve kind
    /// and a description. CurveKind defaults to the enum's zero value and Description to null until
    /// set.
    /// </summary>
    public sealed class AlignmentProfilePoint
    {
        private double station;
        private double elevation;
        private double curveLength;
        private double circularRadius;
        private AlignmentVerticalCurveKind curveKind;
        private string description;

        public double Station
        {
            get
            {
                return this.station;
            }
            set
            {
                this.station = value;
            }
        }

        public double Elevation
        {
            get
            {
                return this.elevation;
            }
            set
            {
                this.elevation = value;
            }
        }

        public double CurveLength
        {
            get
            {
                return this.curveLength;
            }
            set
            {
                this.curveLength = value;
            }
        }

        public double CircularRadius
        {
            get
            {
                return this.circularRadius;
            }
            set
            {
                this.circularRadius = value;
            }
        }

        public AlignmentVerticalCurveKind CurveKind
        {
            get
            {
                return this.curveKind;
            }
            set
            {
                this.curveKind = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }
    }

    /// <summary>
    /// A named profile of a given kind holding its points in an array. The array is stored as
    /// given, neither sorted by station nor checked for duplicate stations, and is null until
    /// assigned.
    /// </summary>
    public sealed class AlignmentProfile
    {
        private string name;
        private AlignmentProfileKind kind;
        private AlignmentProfilePoint[] points;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public AlignmentProfileKind Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }
        }

        public AlignmentProfilePoint[] Points
        {
            get
            {
                return this.points;
            }
            set
            {
                this.points = value;
            }
        }
    }

    /// <summary>
    /// Inputs for superelevation with the defaults set in the constructor. Every value is stored
    /// unchecked, so a zero LaneWidth or an OutsideFraction above 1 is kept as given.
    /// </summary>
    public sealed class SuperelevationOptions
    {
        /// <summary>
        /// Not assigned in the constructor, so a new options object starts at the
        /// SuperelevationMethod value numbered 0.
        /// </summary>
        private SuperelevationMethod method;
        private double maxRate;
        private double normalCrown;
        private double laneWidth;
        /// <summary>
        /// A double rather than an int, so fractional counts such as 1.5 are stored as given.
        /// </summary>
        private double lanesRotated;
        /// <summary>
        /// Starts at 0.6666666666666666, which is two thirds to double precision.
        /// </summary>
        private double outsideFraction;
        private bool useSpirals;

        public SuperelevationMethod Method
        {
            get
            {
                return this.method;
            }
            set
            {
                this.method = value;
            }
        }

        public double MaxRate
        {
            get
            {
                return this.maxRate;
            }
            set
            {
                this.maxRate = value;
            }
        }

        public double NormalCrown
        {
            get
            {
                return this.normalCrown;
            }
            set
            {
                this.normalCrown = value;
            }
        }

        public double LaneWidth
        {
            get
            {
                return this.laneWidth;
            }
            set
            {
                this.laneWidth = value;
            }
        }

        public double LanesRotated
        {
            get
            {
                return this.lanesRotated;
            }
            set
            {
                this.lanesRotated = value;
            }
        }

        public double OutsideFraction
        {
            get
            {
                return this.outsideFraction;
            }
            set
            {
                this.outsideFraction = value;
            }
        }

        public bool UseSpirals
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.useSpirals;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.useSpirals = value;
            }
        }

        /// <summary>
        /// Sets MaxRate 8, NormalCrown 2, LaneWidth 3.5, LanesRotated 1, OutsideFraction two thirds
        /// and UseSpirals true. NormalCrown here is a separate field from
        /// AlignmentReportData.NormalCrown, and nothing in this file copies one into the other.
        /// </summary>
        public SuperelevationOptions()
        {
            this.maxRate = 8;
            this.normalCrown = 2;
            this.laneWidth = 3.5;
            this.lanesRotated = 1;
            this.outsideFraction = 0.6666666666666666;
            this.useSpirals = true;
        }
    }

    /// <summary>
    /// Record for one curve: its element and point indices, Turn, No, Radius, Speed, Rate, station
    /// range, and entry and exit values for length, inside and runout.
    /// </summary>
    public sealed class SuperelevationCurve
    {
        /// <summary>
        /// Two int indices defaulting to 0; the class does not check them against any array.
        /// </summary>
        private int elementIndex;
        private int someIndex;
        private int turn;
        private string no;
        private double radius;
        private double speed;
        private double rate;
        private double startStation;
        private double endStation;
        /// <summary>
        /// Entry and exit values come in pairs so the two ends of a curve can hold different
        /// numbers; nothing requires them to be equal.
        /// </summary>
        private double entryLength;
        private double exitLength;
        private double entryInside;
        private double exitInside;
        private double entryRunout;
        private double exitRunout;

        public int ElementIndex
        {
            get
            {
                return this.elementIndex;
            }
            set
            {
                this.elementIndex = value;
            }
        }

        public int SomeIndex
        {
            get
            {
                return this.someIndex;
            }
            set
            {
                this.someIndex = value;
            }
        }

        public int Turn
        {
            get
            {
                return this.turn;
            }
            set
            {
                this.turn = value;
            }
        }

        public string No
        {
            get
            {
                return this.no;
            }
            set
            {
                this.no = value;
            }
        }

        public double Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
            }
        }

        public double Speed
        {
            get
            {
                return this.speed;
            }
            set
            {
                this.speed = value;
            }
        }

        public double Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
            }
        }

        public double StartStation
        {
            get
            {
                return this.startStation;
            }
            set
            {
                this.startStation = value;
            }
        }

        public double EndStation
        {
            get
            {
                return this.endStation;
            }
            set
            {
                this.endStation = value;
            }
        }

        public double EntryLength
        {
            get
            {
                return this.entryLength;
            }
            set
            {
                this.entryLength = value;
            }
        }

        public double ExitLength
        {
            get
            {
                return this.exitLength;
            }
            set
            {
                this.exitLength = value;
            }
        }

        public double EntryInside
        {
            get
            {
                return this.entryInside;
            }
            set
            {
                this.entryInside = value;
            }
        }

        public double ExitInside
        {
            get
            {
                return this.exitInside;
            }
            set
            {
                this.exitInside = value;
            }
        }

        public double EntryRunout
        {
            get
            {
                return this.entryRunout;
            }
            set
            {
                this.entryRunout = value;
            }
        }

        public double ExitRunout
        {
            get
            {
                return this.exitRunout;
            }
            set
            {
                this.exitRunout = value;
            }
        }
    }

    /// <summary>
    /// Pairs two strings, Curve and Code, both null until set. Curve is text, not an index, so it
    /// links to a SuperelevationCurve only through whatever string the producer writes there.
    /// </summary>
    public sealed class SuperelevationIssue
    {
        private string curve;
        private string code;

        public string Curve
        {
            get
            {
                return this.curve;
            }
            set
            {
                this.curve = value;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }
    }

    /// <summary>
    /// Holds the Curves and Issues arrays, each null until set; the getters return the stored
    /// arrays, so callers share them with this object.
    /// </summary>
    public sealed class SuperelevationResult
    {
        private SuperelevationCurve[] curves;
        private SuperelevationIssue[] issues;

        public SuperelevationCurve[] Curves
        {
            get
            {
                return this.curves;
            }
            set
            {
                this.curves = value;
            }
        }

        public SuperelevationIssue[] Issues
        {
            get
            {
                return this.issues;
            }
            set
            {
                this.issues = value;
            }
        }
    }

    /// <summary>
    /// One station with a Left and a Right double, shaped like AlignmentReportSlope but a distinct
    /// type.
    /// </summary>
    public sealed class SuperelevationSlopes
    {
        private double station;
        private double left;
        private double right;

        public double Station
        {
            get
            {
                return this.station;
            }
            set
            {
                this.station = value;
            }
        }

        public double Left
        {
            get
            {
                return this.left;
            }
            set
            {
                this.left = value;
            }
        }

        public double Right
        {
            get
            {
                return this.right;
            }
            set
            {
                this.right = value;
            }
        }
    }
}

namespace BravaZa.GeoCAD.Models
{
    /// <summary>
    /// Owns one native object through the Filters pointer and frees it through the IDisposable
    /// pattern. Release happens only on the disposing path, so callers should dispose instances,
    /// for example with a using block.
    /// </summary>
    public class GeometryTextFilter : IDisposable
    {
        /// <summary>
        /// Null means there is nothing to release; ReleaseFilters resets it to null after freeing.
        /// </summary>
        private unsafe std.cg* Filters;

        /// <summary>
        /// Frees the native object if there is one and clears the field, so later calls do nothing.
        /// </summary>
        private unsafe void ReleaseFilters()
        {
            // Copying into a local makes the null test and both native calls use the same pointer
            // value.
            std.cg* filters = this.Filters;
            if (filters != null)
            {
                // The pointer goes to Module1.dow while it is still allocated; delete comes
                // second, and the pointer must not be used after it.
                Module1.dow(filters);
                Module1.delete(filters, 12U);
                // Clearing the field makes a second call see null and skip both native calls.
                this.Filters = null;
            }
            // Keeps this object reachable until after the native calls, so the garbage collector
            // cannot reclaim it while its pointer is in use.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Overridable hook of the dispose pattern; the bool crosses as one byte because of
        /// MarshalAs U1. With disposing false nothing is released here, so the native object is
        /// freed only when Dispose() is called.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseFilters();
            }
        }

        /// <summary>
        /// Runs the overridable release with disposing true, then tells the runtime not to run a
        /// finalizer for this object. A second Dispose finds Filters null and does nothing.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Managed view of a native symbol: File and Index live in managed fields, while Name is read
    /// through the native pointer on each access. The class only reads through the pointer and
    /// never frees it.
    /// </summary>
    public class SymbolStyle : ISymbolStyle
    {
        /// <summary>
        /// Internal, so other code in this assembly can read or replace the pointer that Handle and
        /// Name use.
        /// </summary>
        internal unsafe BravaZa.GeoCAD.LineType.Symbol* nativeWrapper;

        private byte file;

        private short index;

        /// <summary>
        /// File and Index are assigned through their virtual setters, so in a derived class an
        /// override runs here, before the derived constructor's own body.
        /// </summary>
        internal unsafe SymbolStyle(byte file, short index, BravaZa.GeoCAD.LineType.Symbol* wrapper)
        {
            File = file;
            Index = index;
            this.nativeWrapper = wrapper;
        }

        /// <summary>
        /// The symbol of that file and index in the engine's symbol libraries (a null pointer when it has none).
        /// </summary>
        public unsafe SymbolStyle(byte file, short index)
            : this(file, index, Module1.SymbolAt(file, index))
        {
        }

        /// <summary>
        /// Wraps the raw pointer without taking ownership; a null pointer gives IntPtr.Zero.
        /// </summary>
        public unsafe IntPtr Handle
        {
            get
            {
                return new IntPtr(this.nativeWrapper);
            }
        }

        public virtual unsafe string Name
        {
            get
            {
                // Module1.gsl receives the address of the native Name member, and its pointer
                // result is wrapped for marshaling.
                IntPtr hglobal = new IntPtr(Module1.gsl(&(this.nativeWrapper->Name)));
                // PtrToStringAnsi copies bytes up to the first zero byte into a new managed
                // string, and returns null for a zero pointer.
                string result = Marshal.PtrToStringAnsi(hglobal);
                // Keeps this object reachable until the string has been copied out of native
                // memory.
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Setting File changes only the managed byte. For example, after new SymbolStyle(1, 5)
        /// then File = 2, File reads 2 while Handle and Name still belong to the symbol looked up
        /// for file 1, index 5.
        /// </summary>
        public virtual byte File
        {
            get
            {
                return this.file;
            }
            set
            {
                this.file = value;
            }
        }

        /// <summary>
        /// Like File, a new Index does not move nativeWrapper to another symbol.
        /// </summary>
        public virtual short Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }
    }

    /// <summary>
    /// Same shape as SymbolStyle but keyed by one short Index. Its only constructor is internal, so
    /// instances come from code inside this assembly.
    /// </summary>
    public class LineType : ILineType
    {
        /// <summary>
        /// Internal pointer read by Handle and Name; the class never frees it.
        /// </summary>
        internal unsafe BravaZa.GeoCAD.LineType.LineType* nativeWrapper;

        private short index;

        /// <summary>
        /// Index is set through its virtual setter, so a derived override runs before the derived
        /// constructor's body.
        /// </summary>
        internal unsafe LineType(short index, BravaZa.GeoCAD.LineType.LineType* wrapper)
        {
            Index = index;
            this.nativeWrapper = wrapper;
        }

        /// <summary>
        /// Exposes the pointer as an IntPtr; a null pointer gives IntPtr.Zero and no ownership
        /// passes to the caller.
        /// </summary>
        public unsafe IntPtr Handle
        {
            get
            {
                return new IntPtr(this.nativeWrapper);
            }
        }

        public virtual unsafe string Name
        {
            get
            {
                // Module1.gsl receives the address of the native Name member, and PtrToStringAnsi
                // copies the result into a managed string, null for a zero pointer.
                IntPtr hglobal = new IntPtr(Module1.gsl(&(this.nativeWrapper->Name)));
                string result = Marshal.PtrToStringAnsi(hglobal);
                // Holds this object alive until the native string has been copied.
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Changing Index leaves nativeWrapper pointing at the line type it was built with, so Name
        /// does not follow the new index.
        /// </summary>
        public virtual short Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }
    }

    /// <summary>
    /// Treats two vertices as equal when their VertexHandle values compare equal, whatever object
    /// wraps them. A HashSet or Dictionary built with this comparer therefore keeps one entry for
    /// two different wrapper objects that share a handle.
    /// </summary>
    public class VertexEqualityComparer : IEqualityComparer<IVertex2D>
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(IVertex2D left, IVertex2D right)
        {
            // Reads VertexHandle from both arguments, so a null vertex on either side throws
            // NullReferenceException instead of comparing as unequal.
            return left.VertexHandle == right.VertexHandle;
        }

        public virtual int GetHashCode(IVertex2D obj)
        {
            // The hash comes from the same handle Equals compares, so equal vertices give equal
            // hashes, as hashed collections need; a null argument throws NullReferenceException.
            return obj.VertexHandle.GetHashCode();
        }
    }
}
