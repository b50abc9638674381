using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace TelbeRen.ValiFrame.Base.Drawing
{
    /// <summary> A part of a connection diagram that can tell what it is. </summary>
    public interface IDescribable
    {
        string Description { get; }
    }

    public enum VFRotateAction
    {
        None,
        Rotate90,
        Rotate180,
        Rotate270
    }

    public enum VFMirrorAction
    {
        None,
        FlipX,
        FlipY,
        FlipXY
    }

    /// <summary> A turn (clockwise, in steps of 90°) followed by a mirroring. </summary>
    public class VFTransformActions
    {
        public VFTransformActions(VFRotateAction rotate, VFMirrorAction mirror)
        {
            Rotate = rotate;
            Mirror = mirror;
        }

        /// <summary> Left and right change places. </summary>
        public static VFTransformActions MirrorHorizontal => new VFTransformActions(VFRotateAction.None, VFMirrorAction.FlipX);

        public VFRotateAction Rotate { get; }
        public VFMirrorAction Mirror { get; }

        /// <summary> The size of a box after the transformation. </summary>
        internal SizeF Apply(SizeF size)
        {
            return (int)Rotate % 2 == 0 ? size : new SizeF(size.Height, size.Width);
        }

        /// <summary> Where a point of a box of the given size lands. </summary>
        internal PointF Apply(PointF point, SizeF size)
        {
            for (int turn = 0; turn < (int)Rotate; ++turn)
            {
                point = new PointF(size.Height - point.Y, point.X);
                size = new SizeF(size.Height, size.Width);
            }
            if (Mirror == VFMirrorAction.FlipX || Mirror == VFMirrorAction.FlipXY)
                point.X = size.Width - point.X;
            if (Mirror == VFMirrorAction.FlipY || Mirror == VFMirrorAction.FlipXY)
                point.Y = size.Height - point.Y;
            return point;
        }

        /// <summary> The direction (degrees, 0 = right, 90 = down) after the transformation. </summary>
        internal float Apply(float angle)
        {
            angle += 90 * (int)Rotate;
            if (Mirror == VFMirrorAction.FlipX || Mirror == VFMirrorAction.FlipXY)
                angle = 180 - angle;
            if (Mirror == VFMirrorAction.FlipY || Mirror == VFMirrorAction.FlipXY)
                angle = -angle;
            return ((angle % 360) + 360) % 360;
        }
    }

    /// <summary> Something drawn in a connection diagram. </summary>
    public abstract class VFDrawingObject
    {
        /// <summary> The points where cables can be connected. </summary>
        public virtual IList<VFConnectionPoint> AllConnectionPoints => new VFConnectionPoint[0];

        public abstract void Transform(VFTransformActions actions);
    }

    /// <summary> A connector of an instrument: where it is on the instrument and in which direction a cable leaves it. </summary>
    public class VFConnectionPoint : VFDrawingObject
    {
        public VFConnectionPoint(string name, PointF position, float preferredAngle)
        {
            Name = name;
            Position = position;
            PreferredAngle = preferredAngle;
        }

        public string Name { get; }
        /// <summary> On the instrument, in the units of its drawing file (before scaling and moving). </summary>
        public PointF Position { get; internal set; }
        /// <summary> Direction in degrees in which a cable leaves the connector (0 = right, 90 = down). </summary>
        public float PreferredAngle { get; set; }
        public VFDrawingInstrument Owner { get; internal set; }

        /// <summary> Where the point is in the diagram. </summary>
        public PointF Location => Owner == null ? Position
            : new PointF(Owner.Location.X + Position.X * Owner.Scale, Owner.Location.Y + Position.Y * Owner.Scale);

        public override IList<VFConnectionPoint> AllConnectionPoints => new[] { this };

        /// <summary> Turns or mirrors the direction of the cable. </summary>
        public override void Transform(VFTransformActions actions)
        {
            PreferredAngle = actions.Apply(PreferredAngle);
        }

        /// <summary> "Owner's description point's name", as the connection instructions name it. </summary>
        public override string ToString()
        {
            return Owner == null ? Name : Owner.Description + " " + Name;
        }
    }

    /// <summary>
    /// An instrument in a connection diagram, read from its drawing file (.vfi): a text file with the lines
    /// "Name;text", "Size;width;height" and "Point;name;x;y;angle" (invariant numbers).
    /// </summary>
    public class VFDrawingInstrument : VFDrawingObject
    {
        private readonly List<VFConnectionPoint> m_Points = new List<VFConnectionPoint>();

        protected VFDrawingInstrument()
        {
        }

        /// <summary> Reads fileName, a path relative to root or, where none is found there, a file of that name below root. </summary>
        public VFDrawingInstrument(string fileName, string root)
        {
            fileName = fileName.Replace('\\', Path.DirectorySeparatorChar);
            string path = Path.Combine(root, fileName);
            if (!File.Exists(path))
                path = Directory.GetFiles(root, Path.GetFileName(fileName), SearchOption.AllDirectories).FirstOrDefault()
                       ?? throw new FileNotFoundException("No instrument drawing '" + fileName + "' below " + root, fileName);
            Name = Path.GetFileNameWithoutExtension(path);
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split(';');
                if (fields[0] == "Name")
                    Name = fields[1];
                else if (fields[0] == "Size")
                    Size = new SizeF(ParseFloat(fields[1]), ParseFloat(fields[2]));
                else if (fields[0] == "Point")
                    AddConnectionPoint(new VFConnectionPoint(fields[1], new PointF(ParseFloat(fields[2]), ParseFloat(fields[3])), ParseFloat(fields[4])));
            }
        }

        public string Name { get; protected set; } = "";
        /// <summary> What the instructions call it: its own description where it has one, else its name. </summary>
        public string Description => (this as IDescribable)?.Description ?? Name;
        public PointF Location { get; private set; }
        /// <summary> In the units of the drawing file. </summary>
        public SizeF Size { get; private set; }
        public float Scale { get; private set; } = 1;

        public override IList<VFConnectionPoint> AllConnectionPoints => m_Points;

        public void SetLocation(float x, float y)
        {
            Location = new PointF(x, y);
        }

        /// <summary> Scales the drawing so that it is width wide in the diagram. </summary>
        public void ScaleToWidth(float width)
        {
            if (Size.Width > 0)
                Scale = width / Size.Width;
        }

        /// <summary> The connector of that name; null where the drawing has none. </summary>
        public VFConnectionPoint GetPointFromName(string name)
        {
            return m_Points.FirstOrDefault(p => p.Name == name);
        }

        /// <summary> Makes point a connector of this instrument (once). </summary>
        public void AddConnectionPoint(VFConnectionPoint point)
        {
            if (point == null || m_Points.Contains(point))
                return;
            point.Owner = this;
            m_Points.Add(point);
        }

        /// <summary> Turns or mirrors the instrument within its box, and its connectors with it. </summary>
        public override void Transform(VFTransformActions actions)
        {
            foreach (VFConnectionPoint point in m_Points)
            {
                point.Position = actions.Apply(point.Position, Size);
                point.Transform(actions);
            }
            Size = actions.Apply(Size);
        }

        private static float ParseFloat(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }

    /// <summary> A cable between two connectors. </summary>
    public class VFConnection : VFDrawingObject
    {
        public VFConnection(VFConnectionPoint point1, VFConnectionPoint point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public VFConnectionPoint Point1 { get; }
        public VFConnectionPoint Point2 { get; }
        public Color LineColor { get; set; } = Color.Black;
        public float LineWidth { get; set; } = 1;
        public DashStyle DashStyle { get; set; } = DashStyle.Solid;
        /// <summary> Drawn as a curve rather than straight segments. </summary>
        public bool Smooth { get; set; }
        /// <summary> What the user must mind when connecting this cable. </summary>
        public string WarningText { get; set; } = "";
        public string InformationText { get; set; } = "";

        public override IList<VFConnectionPoint> AllConnectionPoints => new[] { Point1, Point2 };

        /// <summary> A cable has no direction of its own: its ends follow their connectors. </summary>
        public override void Transform(VFTransformActions actions)
        {
        }

        /// <summary> The instruction for the user: what to connect to what, and what to mind. </summary>
        public override string ToString()
        {
            var text = new StringBuilder("Connect " + Point1 + " to " + Point2 + ".");
            if (!string.IsNullOrEmpty(WarningText))
                text.Append(" Warning: " + WarningText);
            if (!string.IsNullOrEmpty(InformationText))
                text.Append(" Note: " + InformationText);
            return text.ToString();
        }
    }

    /// <summary> A 50 Ω termination put on a connector that stays open. </summary>
    public class Termination : VFDrawingObject
    {
        private Termination(VFConnectionPoint point)
        {
            Point = point;
        }

        public VFConnectionPoint Point { get; }

        public static Termination CreateConnectedAt(VFConnectionPoint point)
        {
            return new Termination(point);
        }

        public override IList<VFConnectionPoint> AllConnectionPoints => new[] { Point };

        public override void Transform(VFTransformActions actions)
        {
        }

        public override string ToString()
        {
            return "Terminate " + Point + " with 50 Ω.";
        }
    }

    /// <summary> The objects of a diagram, in drawing order. </summary>
    public class VFDrawingObjectList
    {
        public List<VFDrawingObject> DrawingObjects { get; } = new List<VFDrawingObject>();

        public void Add(VFDrawingObject drawingObject)
        {
            DrawingObjects.Add(drawingObject);
        }

        public void AddObjects(VFDrawingObject drawingObject)
        {
            DrawingObjects.Add(drawingObject);
        }

        public void AddObjects(IEnumerable<VFDrawingObject> drawingObjects)
        {
            DrawingObjects.AddRange(drawingObjects);
        }

        public VFConnection AddConnection(VFConnectionPoint point1, VFConnectionPoint point2)
        {
            var connection = new VFConnection(point1, point2);
            DrawingObjects.Add(connection);
            return connection;
        }
    }

    /// <summary> Instruments placed together in a diagram, with the cables between them. </summary>
    public abstract class Group : VFDrawingInstrument
    {
        protected readonly VFDrawingObjectList m_DrawingObjects = new VFDrawingObjectList();

        public List<VFDrawingObject> DrawingObjects => m_DrawingObjects.DrawingObjects;

        /// <summary> Puts the group's instruments where they belong in the diagram. </summary>
        public abstract void PlaceElements();

        /// <summary> Adds the group's cables. </summary>
        public virtual void AddConnections()
        {
        }

        /// <summary> One line for each cable and termination of the group. </summary>
        public string ConnectionInstructions => string.Join(Environment.NewLine,
            DrawingObjects.Where(o => o is VFConnection || o is Termination).Select(o => o.ToString()));

        public void AddDescription(DescriptionBuilder description)
        {
            description.Append(ConnectionInstructions);
        }
    }

    /// <summary> The text that tells the user how to connect a setup, line by line. </summary>
    public class DescriptionBuilder
    {
        private readonly StringBuilder m_Text = new StringBuilder();

        public void Append(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            if (m_Text.Length > 0)
                m_Text.AppendLine();
            m_Text.Append(text);
        }

        public override string ToString()
        {
            return m_Text.ToString();
        }
    }

    /// <summary> The two connectors of a differential signal. </summary>
    public class SmaDifferentialPair
    {
        public SmaDifferentialPair(VFConnectionPoint positive, VFConnectionPoint negative)
        {
            Positive = positive;
            Negative = negative;
        }

        public VFConnectionPoint Positive { get; }
        public VFConnectionPoint Negative { get; }
    }
}
