// Stand-in for the Teigha CAD engine (no DWG reading): the database, transaction and entity types
// that QuantumConvertor's Exporter calls. ReadDwgFile and SaveAs use a plain text drawing form of
// this stand-in's own, one record per line, fields split by spaces, numbers with '.', angles in
// degrees, points as "x y" (the drawing is flat, z is 0). Blank lines and lines starting with '#' are
// skipped. Names hold no spaces.
//
//   LINETYPE name                        e.g. LINETYPE DASHEDX2
//   LAYER name colour linetype           e.g. LAYER Walls 3 DASHEDX2
//   STYLE name fontFile bold italic      e.g. STYLE Title ARIAL.TTF True False
//   BLOCK name                           a block definition: the entity records up to END are its own,
//   END                                  in coordinates about the block's (0,0)
//   LINE layer colour linetype x1 y1 x2 y2
//   ARC layer colour linetype cx cy radius startAngle endAngle       (anticlockwise from start to end)
//   CIRCLE layer colour linetype cx cy radius
//   TEXT layer colour linetype style x y alignX alignY height widthFactor rotation hmode vmode text
//        hmode names a TextHorizontalMode (TextLeft, TextCenter ...), vmode a TextVerticalMode
//        (TextBase ...); the text is the rest of the line. Left/base text reports its alignment
//        point as (0,0).
//   INSERT layer colour linetype block x y rotation                  a block reference
//   ATTRIB text                          an attribute of the INSERT just above it
//
// Entity records outside BLOCK ... END are in model space. colour is a colour index: 256 ByLayer,
// 0 ByBlock. linetype is a name: ByLayer, ByBlock, Continuous, DASHEDX2 ... Every drawing has layer 0
// (colour 7, Continuous), the linetypes ByLayer, ByBlock and Continuous and the text style Standard
// (txt.shx); a record of the same name replaces them. A linetype, layer or style comes before what
// uses it; a block may come after an INSERT of it. Changes made in a transaction take effect at once;
// Commit keeps nothing more (every caller commits what it changes). An entity appended to a block
// stays open for write until a transaction takes it (AddNewlyCreatedDBObject); opening it before that
// fails with eWasOpenForWrite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }

    public enum DwgVersion { AC1009 }

    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }

    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }

    public struct ObjectId
    {
        internal ObjectId(long handle)
        {
            Handle = handle;
        }

        internal long Handle { get; }
    }

    public class Color
    {
        internal Color(int index)
        {
            ColorIndex = index;
        }

        public int ColorIndex { get; }
    }

    public struct FontDescriptor
    {
        public bool Bold { get; internal set; }
        public bool Italic { get; internal set; }
    }

    public class DBObject : IDisposable
    {
        internal Database Db;

        internal ObjectId ObjectId { get; set; }

        /// <summary>Appended but not yet handed to a transaction.</summary>
        internal bool OpenForWrite;

        public void Dispose()
        {
        }
    }

    public class DBObjectCollection : IEnumerable, IDisposable
    {
        internal readonly List<DBObject> Items = new List<DBObject>();

        public int Count { get { return Items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class LinetypeTableRecord : DBObject
    {
        public string Name { get; internal set; }
    }

    public class LayerTableRecord : DBObject
    {
        internal string Name;
        internal int ColorIndex;

        public Color Color { get { return new Color(ColorIndex); } }
        public ObjectId LinetypeObjectId { get; internal set; }
    }

    public class TextStyleTableRecord : DBObject
    {
        internal string Name;

        public string FileName { get; internal set; }
        public FontDescriptor Font { get; internal set; }
    }

    public class BlockTable : DBObject
    {
        internal readonly Dictionary<string, ObjectId> Records = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public ObjectId this[string key] { get { return Records[key]; } }
    }

    public class BlockTableRecord : DBObject, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";

        internal string Name;
        internal readonly List<ObjectId> Entities = new List<ObjectId>();

        public ObjectId AppendEntity(Entity entity)
        {
            Db.Add(entity);
            entity.OpenForWrite = true;
            entity.Owner = this;
            Entities.Add(entity.ObjectId);
            return entity.ObjectId;
        }

        /// <summary>Enumerates a copy, so appending or erasing meanwhile is safe.</summary>
        public IEnumerator<ObjectId> GetEnumerator()
        {
            return Entities.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class Entity : DBObject
    {
        internal BlockTableRecord Owner;

        public int ColorIndex { get; internal set; }
        public Color Color { get { return new Color(ColorIndex); } }
        public ObjectId LayerId { get; internal set; }
        public string Linetype { get; internal set; }

        /// <summary>Throws for an entity without extents (text and block references here).</summary>
        public virtual Extents3d GeometricExtents
        {
            get { throw new InvalidOperationException("eInvalidExtents: " + GetType().Name + " has no extents"); }
        }

        /// <summary>Only block references break into pieces; other entities add nothing.</summary>
        public virtual void Explode(DBObjectCollection entitySet)
        {
        }

        /// <summary>Takes the entity out of the block (model space) that holds it.</summary>
        public void Erase()
        {
            Owner.Entities.Remove(ObjectId);
            Owner = null;
        }

        /// <summary>Moves every point by the matrix and turns the angles with it.</summary>
        public abstract void TransformBy(Matrix3d transform);

        /// <summary>An angle in degrees brought into [0, 360).</summary>
        internal static double Turn(double degrees)
        {
            degrees %= 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        /// <summary>A copy outside any database, as Explode hands out.</summary>
        internal virtual Entity Copy()
        {
            Entity e = (Entity)MemberwiseClone();
            e.ObjectId = default(ObjectId);
            e.Owner = null;
            return e;
        }
    }

    public class Line : Entity
    {
        public Point3d StartPoint { get; internal set; }
        public Point3d EndPoint { get; internal set; }

        public override Extents3d GeometricExtents { get { return Extents3d.Around(StartPoint, EndPoint); } }

        public override void TransformBy(Matrix3d transform)
        {
            StartPoint = transform.Apply(StartPoint);
            EndPoint = transform.Apply(EndPoint);
        }
    }

    public class Circle : Entity
    {
        public Point3d Center { get; internal set; }
        public double Radius { get; internal set; }

        public override Extents3d GeometricExtents
        {
            get
            {
                return new Extents3d(new Point3d(Center.X - Radius, Center.Y - Radius, Center.Z),
                    new Point3d(Center.X + Radius, Center.Y + Radius, Center.Z));
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            Center = transform.Apply(Center);
        }
    }

    public class Arc : Entity
    {
        internal double StartDegrees;
        internal double EndDegrees;

        internal double Radius;

        public Point3d Center { get; internal set; }
        public Point3d StartPoint { get { return At(StartDegrees); } }
        public Point3d EndPoint { get { return At(EndDegrees); } }

        Point3d At(double degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Point3d(Center.X + Radius * Math.Cos(a), Center.Y + Radius * Math.Sin(a), Center.Z);
        }

        /// <summary>The end points and every quarter point (0, 90, 180, 270 degrees) the arc passes.</summary>
        public override Extents3d GeometricExtents
        {
            get
            {
                double sweep = Turn(EndDegrees - StartDegrees);
                if (sweep == 0) sweep = 360;
                var points = new List<Point3d> { StartPoint, EndPoint };
                double[] dx = { Radius, 0, -Radius, 0 }, dy = { 0, Radius, 0, -Radius };
                for (int q = 0; q < 4; q++)
                    if (Turn(q * 90 - StartDegrees) < sweep)
                        points.Add(new Point3d(Center.X + dx[q], Center.Y + dy[q], Center.Z));
                return Extents3d.Around(points.ToArray());
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            Center = transform.Apply(Center);
            StartDegrees = Turn(StartDegrees + transform.TurnDegrees);
            EndDegrees = Turn(EndDegrees + transform.TurnDegrees);
        }
    }

    public class DBText : Entity
    {
        internal double RotationDegrees;
        internal Point3d Alignment;

        public string TextString { get; internal set; }
        public Point3d Position { get; internal set; }
        public double Height { get; internal set; }
        public double WidthFactor { get; internal set; }
        public TextHorizontalMode HorizontalMode { get; internal set; }
        public TextVerticalMode VerticalMode { get; internal set; }
        public ObjectId TextStyleId { get; internal set; }

        /// <summary>In radians.</summary>
        public double Rotation { get { return RotationDegrees * Math.PI / 180; } }

        public Point3d AlignmentPoint
        {
            get
            {
                return HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase
                    ? new Point3d(0, 0, 0) : Alignment;
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            Position = transform.Apply(Position);
            Alignment = transform.Apply(Alignment);
            RotationDegrees = Turn(RotationDegrees + transform.TurnDegrees);
        }
    }

    public class AttributeReference : DBObject
    {
        public string TextString { get; internal set; }
    }

    public class AttributeCollection : IEnumerable
    {
        internal readonly List<AttributeReference> Items = new List<AttributeReference>();

        /// <summary>Enumerates the attributes' ids.</summary>
        public IEnumerator GetEnumerator()
        {
            return Items.Select(a => a.ObjectId).ToList().GetEnumerator();
        }
    }

    public class BlockReference : Entity
    {
        internal double RotationDegrees;

        public string Name { get; internal set; }
        public Point3d Position { get; internal set; }
        public AttributeCollection AttributeCollection { get; private set; } = new AttributeCollection();

        /// <summary>Copies of the block definition's entities, turned by the rotation and moved to the position.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            Matrix3d placing = Matrix3d.Placing(Position, RotationDegrees);
            var definition = (BlockTableRecord)Db.Get(Db.Blocks[Name]);
            foreach (ObjectId id in definition)
            {
                Entity piece = ((Entity)Db.Get(id)).Copy();
                piece.TransformBy(placing);
                entitySet.Items.Add(piece);
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            Position = transform.Apply(Position);
            RotationDegrees = Turn(RotationDegrees + transform.TurnDegrees);
        }

        internal override Entity Copy()
        {
            var copy = (BlockReference)base.Copy();
            copy.AttributeCollection = new AttributeCollection();
            copy.AttributeCollection.Items.AddRange(AttributeCollection.Items.Select(a => new AttributeReference { TextString = a.TextString }));
            return copy;
        }
    }

    public class TransactionManager
    {
        readonly Database db;

        internal TransactionManager(Database db)
        {
            this.db = db;
        }

        public Transaction StartTransaction()
        {
            return new Transaction(db);
        }
    }

    public class Transaction : IDisposable
    {
        readonly Database db;

        internal Transaction(Database db)
        {
            this.db = db;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject o = db.Get(id);
            if (o.OpenForWrite)
                throw new InvalidOperationException("eWasOpenForWrite");
            return o;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            return GetObject(id, mode);
        }

        /// <summary>The transaction takes a newly appended object and closes it.</summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add)
                obj.OpenForWrite = false;
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    public class Database : IDisposable
    {
        readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        readonly Dictionary<string, ObjectId> linetypes = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, ObjectId> layers = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, ObjectId> styles = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        readonly BlockTable blockTable = new BlockTable();
        long lastHandle;

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            Add(blockTable);
            TransactionManager = new TransactionManager(this);
            foreach (string name in new[] { "ByBlock", "ByLayer", "Continuous" })
                Linetype(name);
            Layer("0", 7, "Continuous");
            Style("Standard", "txt.shx", false, false);
            Block(BlockTableRecord.ModelSpace);
        }

        public ObjectId BlockTableId { get { return blockTable.ObjectId; } }

        public TransactionManager TransactionManager { get; }

        internal Dictionary<string, ObjectId> Blocks { get { return blockTable.Records; } }

        internal DBObject Get(ObjectId id)
        {
            return objects[id.Handle];
        }

        /// <summary>Takes a new object (and a block reference's attributes) into the database.</summary>
        internal void Add(DBObject o)
        {
            o.ObjectId = new ObjectId(++lastHandle);
            o.Db = this;
            objects.Add(o.ObjectId.Handle, o);
            var reference = o as BlockReference;
            if (reference != null)
                foreach (AttributeReference a in reference.AttributeCollection.Items)
                    Add(a);
        }

        T Named<T>(Dictionary<string, ObjectId> table, string name) where T : DBObject, new()
        {
            ObjectId id;
            if (table.TryGetValue(name, out id))
                return (T)Get(id);
            T record = new T();
            Add(record);
            table.Add(name, record.ObjectId);
            return record;
        }

        void Linetype(string name)
        {
            Named<LinetypeTableRecord>(linetypes, name).Name = name;
        }

        void Layer(string name, int colour, string linetype)
        {
            LayerTableRecord layer = Named<LayerTableRecord>(layers, name);
            layer.Name = name;
            layer.ColorIndex = colour;
            layer.LinetypeObjectId = linetypes[linetype];
        }

        void Style(string name, string file, bool bold, bool italic)
        {
            TextStyleTableRecord style = Named<TextStyleTableRecord>(styles, name);
            style.Name = name;
            style.FileName = file;
            style.Font = new FontDescriptor { Bold = bold, Italic = italic };
        }

        BlockTableRecord Block(string name)
        {
            BlockTableRecord block = Named<BlockTableRecord>(blockTable.Records, name);
            block.Name = name;
            return block;
        }

        public void Dispose()
        {
        }

        /// <summary>Reads a drawing in the text form described at the top of this file.</summary>
        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password)
        {
            BlockTableRecord owner = Block(BlockTableRecord.ModelSpace);
            BlockReference lastInsert = null;
            string[] lines = File.ReadAllLines(fileName);
            for (int n = 0; n < lines.Length; n++)
            {
                var r = new Fields(lines[n]);
                if (r.AtEnd || lines[n].TrimStart().StartsWith("#"))
                    continue;
                string kind = r.Next();
                try
                {
                    switch (kind)
                    {
                        case "LINETYPE": Linetype(r.Next()); continue;
                        case "LAYER": Layer(r.Next(), r.Int(), r.Next()); continue;
                        case "STYLE": Style(r.Next(), r.Next(), bool.Parse(r.Next()), bool.Parse(r.Next())); continue;
                        case "BLOCK": owner = Block(r.Next()); continue;
                        case "END": owner = Block(BlockTableRecord.ModelSpace); continue;
                        case "ATTRIB":
                            var a = new AttributeReference { TextString = r.Rest() };
                            lastInsert.AttributeCollection.Items.Add(a);
                            Add(a);
                            continue;
                    }
                    Entity e = ReadEntity(kind, r);
                    owner.AppendEntity(e);
                    e.OpenForWrite = false;
                    lastInsert = e as BlockReference;
                }
                catch (Exception ex)
                {
                    throw new FormatException(string.Format("{0} line {1}: {2}", fileName, n + 1, ex.Message), ex);
                }
            }
        }

        Entity ReadEntity(string kind, Fields r)
        {
            ObjectId layer = layers[r.Next()];
            int colour = r.Int();
            string linetype = r.Next();
            Entity e;
            switch (kind)
            {
                case "LINE":
                    e = new Line { StartPoint = r.Point(), EndPoint = r.Point() };
                    break;
                case "ARC":
                    e = new Arc { Center = r.Point(), Radius = r.Number(), StartDegrees = r.Number(), EndDegrees = r.Number() };
                    break;
                case "CIRCLE":
                    e = new Circle { Center = r.Point(), Radius = r.Number() };
                    break;
                case "TEXT":
                    e = new DBText
                    {
                        TextStyleId = styles[r.Next()], Position = r.Point(), Alignment = r.Point(), Height = r.Number(),
                        WidthFactor = r.Number(), RotationDegrees = r.Number(),
                        HorizontalMode = (TextHorizontalMode)Enum.Parse(typeof(TextHorizontalMode), r.Next()),
                        VerticalMode = (TextVerticalMode)Enum.Parse(typeof(TextVerticalMode), r.Next()), TextString = r.Rest()
                    };
                    break;
                case "INSERT":
                    e = new BlockReference { Name = r.Next(), Position = r.Point(), RotationDegrees = r.Number() };
                    break;
                default:
                    throw new FormatException("unknown record " + kind);
            }
            e.LayerId = layer;
            e.ColorIndex = colour;
            e.Linetype = linetype;
            return e;
        }

        /// <summary>Writes every linetype, layer, text style, block definition and model-space entity in the text form.</summary>
        public void SaveAs(string fileName, DwgVersion version, bool saveThumbnail)
        {
            var w = new List<string> { "# Teigha stand-in drawing" };
            w.AddRange(linetypes.Keys.Select(name => "LINETYPE " + name));
            foreach (LayerTableRecord layer in layers.Values.Select(Get))
                w.Add(Join("LAYER", layer.Name, layer.ColorIndex, ((LinetypeTableRecord)Get(layer.LinetypeObjectId)).Name));
            foreach (TextStyleTableRecord style in styles.Values.Select(Get))
                w.Add(Join("STYLE", style.Name, style.FileName, style.Font.Bold, style.Font.Italic));
            foreach (BlockTableRecord block in Blocks.Values.Select(Get))
            {
                if (block.Name == BlockTableRecord.ModelSpace)
                    continue;
                w.Add("BLOCK " + block.Name);
                foreach (ObjectId id in block)
                    WriteEntity(w, (Entity)Get(id));
                w.Add("END");
            }
            foreach (ObjectId id in (BlockTableRecord)Get(Blocks[BlockTableRecord.ModelSpace]))
                WriteEntity(w, (Entity)Get(id));
            File.WriteAllLines(fileName, w);
        }

        void WriteEntity(List<string> w, Entity e)
        {
            var common = new object[] { ((LayerTableRecord)Get(e.LayerId)).Name, e.ColorIndex, e.Linetype };
            var line = e as Line;
            var arc = e as Arc;
            var circle = e as Circle;
            var text = e as DBText;
            var insert = e as BlockReference;
            if (line != null)
                w.Add(Join("LINE", common, line.StartPoint, line.EndPoint));
            else if (arc != null)
                w.Add(Join("ARC", common, arc.Center, arc.Radius, arc.StartDegrees, arc.EndDegrees));
            else if (circle != null)
                w.Add(Join("CIRCLE", common, circle.Center, circle.Radius));
            else if (text != null)
                w.Add(Join("TEXT", common, ((TextStyleTableRecord)Get(text.TextStyleId)).Name, text.Position, text.Alignment,
                    text.Height, text.WidthFactor, text.RotationDegrees, text.HorizontalMode, text.VerticalMode, text.TextString));
            else
            {
                w.Add(Join("INSERT", common, insert.Name, insert.Position, insert.RotationDegrees));
                w.AddRange(insert.AttributeCollection.Items.Select(a => "ATTRIB " + a.TextString));
            }
        }

        /// <summary>One record: numbers round-trip in invariant form, a point gives "x y", an array its items.</summary>
        static string Join(params object[] fields)
        {
            return string.Join(" ", fields.Select(f =>
            {
                if (f is double) return ((double)f).ToString("R", CultureInfo.InvariantCulture);
                if (f is Point3d) return Join(((Point3d)f).X, ((Point3d)f).Y);
                if (f is object[]) return Join((object[])f);
                return Convert.ToString(f, CultureInfo.InvariantCulture);
            }));
        }

        /// <summary>Takes one record's fields from the left.</summary>
        sealed class Fields
        {
            readonly string line;
            int pos;

            public Fields(string line)
            {
                this.line = line;
            }

            public bool AtEnd { get { return line.Substring(pos).Trim().Length == 0; } }

            public string Next()
            {
                while (pos < line.Length && char.IsWhiteSpace(line[pos])) pos++;
                int start = pos;
                while (pos < line.Length && !char.IsWhiteSpace(line[pos])) pos++;
                if (pos == start)
                    throw new FormatException("too few fields");
                return line.Substring(start, pos - start);
            }

            public double Number()
            {
                return double.Parse(Next(), NumberStyles.Float, CultureInfo.InvariantCulture);
            }

            public int Int()
            {
                return int.Parse(Next(), CultureInfo.InvariantCulture);
            }

            public Point3d Point()
            {
                return new Point3d(Number(), Number(), 0);
            }

            /// <summary>The rest of the line after the one space that ends the last field.</summary>
            public string Rest()
            {
                return pos < line.Length ? line.Substring(pos + 1) : "";
            }
        }
    }
}
