/*
 * Converts a DWG drawing into XML component files. A source drawing and a target are picked or
 * passed in, the drawing is re-saved as an AC1009 copy in a temporary file under the local
 * application-data folder, and that copy is reloaded through the Teigha database API. From the
 * copy an origin is found, and block references are exploded until only plain geometry and the
 * QUANTUM_ORIGIN and QUANTUM_POLE blocks remain. Lines, arcs, circles and single-line text are
 * then written as Entity elements with coordinates relative to that origin, followed by a Poles
 * list built from QUANTUM_POLE attributes. The breaker path repeats this on rotated copies to
 * write a -L and a -R file. Each step opens its own transaction on the Database it is given;
 * unsupported entities, unmapped line types and bad pole labels are reported in message boxes
 * while the export carries on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Teigha.DatabaseServices;
using System.IO;
using Teigha.Geometry;
using System.Xml;
using Teigha.Runtime;

namespace QuantumConvertor
{
    /// <summary>
    /// Holds no fields; every method works only on the Database or the paths passed in, and the two
    /// public entry points share one temporary file path.
    /// </summary>
    public static class Exporter
    {
        /// <summary>
        /// Numeric codes written into each Entity element's EntityType attribute. Values follow
        /// declaration order from 0, for example EText is 6 and EArc is 9, so inserting or
        /// reordering members changes the numbers in the output. Only ELine, EArc, ECircle and
        /// EText are produced in this file.
        /// </summary>
        private enum EType
        {
            ENone = 0,
            ELine,
            ECircle,
            EArrow,
            EDArrow,
            EBox,
            EText,
            EDimension,
            ESymbol,
            EArc,
            EImage,
            /// <summary>
            /// ECabinet is pinned to 100, apart from the sequential run 0 to 10 above it.
            /// </summary>
            ECabinet=100
        }

        /// <summary>
        /// Returns the degrees-to-radians factor pi/180, about 0.017453; an angle in degrees is
        /// multiplied by it, so 90 gives about 1.5708.
        /// </summary>
        private static double DegToRad()
        {
            return ((1 / (180 / Math.PI)));
        }

        /// <summary>
        /// Returns the radians-to-degrees factor 180/pi, about 57.2958; text rotation is multiplied
        /// by it, so pi/2 is written as 90.
        /// </summary>
        public static double RadToDeg()
        {
            return ((180 / Math.PI));
        }


        /// <summary>
        /// Resolves the input path. A non-empty filename is accepted as it is, and OK is returned
        /// without a dialog or any check that the file exists. With an empty filename an open
        /// dialog is shown, and filename changes only when the user confirms. The dialog's own
        /// result is returned, so a cancel leaves filename empty.
        /// </summary>
        private static DialogResult LoadFile(ref string filename, string filter, string defaultExt)
        {
            DialogResult res;

            if (filename.Length == 0)
            {
                using (OpenFileDialog ofn = new OpenFileDialog())
                {
                    ofn.Filter = filter;
                    ofn.DefaultExt = defaultExt;
                    res = ofn.ShowDialog();
                    if (res == DialogResult.OK)
                    {
                        filename = ofn.FileName;
                    }
                }
            }
            else
            {
                return DialogResult.OK;
            }
            return res;
        }

        /// <summary>
        /// Works like LoadFile but for the output path; newName pre-fills the dialog's file name
        /// box.
        /// </summary>
        private static DialogResult SaveFile(ref string filename, string filter, string defaultExt, string newName)
        {
            DialogResult res;

            if (filename.Length == 0)
            {
                using (SaveFileDialog ofn = new SaveFileDialog())
                {
                    ofn.Filter = filter;
                    ofn.DefaultExt = defaultExt;
                    ofn.FileName = newName;
                    res = ofn.ShowDialog();
                    if (res == DialogResult.OK)
                    {
                        filename = ofn.FileName;
                    }
                }
            }
            else
            {
                return DialogResult.OK;
            }
            return res;
        }

        /// <summary>
        /// Sets the attribute name on xmlNode to the trimmed value and returns it. SetNamedItem
        /// replaces an existing attribute of the same name, so a second call with one name keeps
        /// the last value. Trimming applies to every value, text strings included, so leading and
        /// trailing spaces in drawing text are dropped.
        /// </summary>
        public static XmlAttribute CreateAttrib(XmlDocument xmlDoc, XmlNode xmlNode, string name, string value)
        {
            XmlAttribute xmlAttrib;

            xmlAttrib = xmlDoc.CreateAttribute(name);
            xmlAttrib.InnerText = value.Trim();
            xmlNode.Attributes.SetNamedItem(xmlAttrib);

            return xmlAttrib;
        }

        /// <summary>
        /// Writes one XML file describing model space of db. Each Line, Arc, Circle and non-empty
        /// DBText becomes an Entity element, and QUANTUM_POLE attribute labels collect pole
        /// positions that are written afterwards under Poles. Coordinates are offsets from
        /// centrePoint, so an entity at (110, 50) with centrePoint (100, 40) is written at (10,
        /// 10), and Z is dropped. A colour other than -1 overrides every entity's resolved colour.
        /// The transaction is never committed, and Save overwrites the file at filename.
        /// </summary>
        private static void ExportComponent(Database db, Point3d centrePoint, string filename, int colour = -1)
        {
            // Pole slots are indexed by pole number; a length of 43 lets numbers 1 to 42 index
            // directly, and the write-out loop reads slots 1 to 42. A slot left at (0, 0) counts
            // as unset, so a pole placed exactly at drawing coordinates (0, 0) is not written.
            double[] PoleLx = new double[43];
            double[] PoleLy = new double[43];
            double[] PoleRx = new double[43];
            double[] PoleRy = new double[43];
            int I;

            for (I = 1; I <= 42; I++)
            {
                PoleLx[I] = 0;
                PoleLy[I] = 0;
                PoleRx[I] = 0;
                PoleRy[I] = 0;
            }
            // The single E pole; a later E label overwrites an earlier one, and (0, 0) again means
            // unset.
            double PoleEx = 0;
            double PoleEy = 0;

            // Multiplier for entity coordinates and text height; at 1 the written values are plain
            // offsets. Pole coordinates below are written without it.
            double scale = 1;

            XmlDocument xmlDoc = new XmlDocument();

            // The root element QuantumComponent carries Version 1.0 and holds Entities, then
            // Poles, in that order.
            XmlNode xmlComponent = xmlDoc.CreateElement("QuantumComponent");
            xmlDoc.AppendChild(xmlComponent);
            CreateAttrib(xmlDoc, xmlComponent, "Version", "1.0");

            XmlNode xmlEntity = xmlDoc.CreateElement("Entities");
            xmlComponent.AppendChild(xmlEntity);

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                using (BlockTable blkTbl = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead))
                {
                    using (BlockTableRecord blkTblRcrd = (BlockTableRecord)trans.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite))
                    {
                        // Entities are visited in model-space order, and the Entity elements keep
                        // that order.
                        foreach (ObjectId objID in blkTblRcrd)
                        {
                            using (Entity entity = (Entity)trans.GetObject(objID, OpenMode.ForRead, false))
                            {
                                int entColour;

                                // Colour index 256 means ByLayer, so the layer's colour is taken;
                                // index 0 means ByBlock and is written as 7. For example, a
                                // ByLayer line on a layer coloured 1 is written with Colour 1.
                                if (entity.Color.ColorIndex == 256)
                                {
                                    using (LayerTableRecord obj = (LayerTableRecord)trans.GetObject(entity.LayerId, OpenMode.ForRead))
                                    {
                                        entColour = obj.Color.ColorIndex;
                                    }
                                }
                                else
                                {
                                    if (entity.ColorIndex == 0)
                                    {
                                        entColour = 7;
                                    }
                                    else
                                    {
                                        entColour = entity.ColorIndex;
                                    }
                                }

                                // The override is applied after resolution, so the value 2 passed
                                // by ExportQuantumBreaker replaces every colour, ByLayer ones
                                // included.
                                if (colour != -1) entColour = colour;

                                // Line type names are compared in upper case. ByLayer takes the
                                // name of the layer's line type, and ByBlock falls back to
                                // CONTINUOUS.
                                string EntLineStyle = entity.Linetype.ToUpper();
                                if (EntLineStyle == "BYLAYER")
                                {
                                    using (LayerTableRecord objLayer = (LayerTableRecord)trans.GetObject(entity.LayerId, OpenMode.ForRead))
                                    {
                                        using (LinetypeTableRecord obj = (LinetypeTableRecord)trans.GetObject(objLayer.LinetypeObjectId, OpenMode.ForRead))
                                        {
                                            EntLineStyle = obj.Name.ToUpper();
                                        }
                                    }
                                }
                                else if (EntLineStyle == "BYBLOCK")
                                {
                                    EntLineStyle = "CONTINUOUS";
                                }

                                int lineStyle = 0;
                                // Only CONTINUOUS (0) and DASHEDX2 (2) have codes. Any other name
                                // shows a message box for each entity that uses it and is written
                                // as 0, so one unmapped line type across many entities raises many
                                // boxes. Text elements carry no Style attribute.
                                switch (EntLineStyle)
                                {
                                    case "CONTINUOUS":
                                        lineStyle = 0;
                                        break;
                                    case "DASHEDX2":
                                        lineStyle = 2;
                                        break;
                                    default:
                                        MessageBox.Show(string.Format("Linestyle - {0} Unmapped", EntLineStyle));
                                        lineStyle = 0;
                                        break;
                                }

                                if (entity is Line)
                                {
                                    XmlNode xmlLineEntity = xmlDoc.CreateElement("Entity");
                                    xmlEntity.AppendChild(xmlLineEntity);

                                    Line line = (Line)entity;
                                    CreateAttrib(xmlDoc, xmlLineEntity, "EntityType", ((int)EType.ELine).ToString());
                                    CreateAttrib(xmlDoc, xmlLineEntity, "Colour", entColour.ToString());
                                    CreateAttrib(xmlDoc, xmlLineEntity, "Style", lineStyle.ToString());
                                    // Point1 is the start point and Point2 the end point.
                                    CreateAttrib(xmlDoc, xmlLineEntity, "Point1_x", ((line.StartPoint.X - centrePoint.X) * scale).ToString());
                                    CreateAttrib(xmlDoc, xmlLineEntity, "Point1_y", ((line.StartPoint.Y - centrePoint.Y) * scale).ToString());

                                    CreateAttrib(xmlDoc, xmlLineEntity, "Point2_x", ((line.EndPoint.X - centrePoint.X) * scale).ToString());
                                    CreateAttrib(xmlDoc, xmlLineEntity, "Point2_y", ((line.EndPoint.Y - centrePoint.Y) * scale).ToString());
                                }
                                else if (entity is Arc)
                                {
                                    XmlNode xmlArcEntity = xmlDoc.CreateElement("Entity");
                                    xmlEntity.AppendChild(xmlArcEntity);

                                    Arc arc = (Arc)entity;
                                    CreateAttrib(xmlDoc, xmlArcEntity, "EntityType", ((int)EType.EArc).ToString());
                                    CreateAttrib(xmlDoc, xmlArcEntity, "Colour", entColour.ToString());
                                    CreateAttrib(xmlDoc, xmlArcEntity, "Style", lineStyle.ToString());

                                    // An arc is written as three points: Point1 is the centre,
                                    // Point2 the start point and Point3 the end point. The radius
                                    // is the distance from Point1 to Point2.
                                    CreateAttrib(xmlDoc, xmlArcEntity, "Point1_x", ((arc.Center.X - centrePoint.X) * scale).ToString());
                                    CreateAttrib(xmlDoc, xmlArcEntity, "Point1_y", ((arc.Center.Y - centrePoint.Y) * scale).ToString());

                                    CreateAttrib(xmlDoc, xmlArcEntity, "Point2_x", ((arc.StartPoint.X - centrePoint.X) * scale).ToString());
                                    CreateAttrib(xmlDoc, xmlArcEntity, "Point2_y", ((arc.StartPoint.Y - centrePoint.Y) * scale).ToString());

                                    CreateAttrib(xmlDoc, xmlArcEntity, "Point3_x", ((arc.EndPoint.X - centrePoint.X) * scale).ToString());
                                    CreateAttrib(xmlDoc, xmlArcEntity, "Point3_y", ((arc.EndPoint.Y - centrePoint.Y) * scale).ToString());
                                }
                                else if (entity is Circle)
                                {
                                    XmlNode xmlCircleEntity = xmlDoc.CreateElement("Entity");
                                    xmlEntity.AppendChild(xmlCircleEntity);

                                    Circle circle = (Circle)entity;
                                    CreateAttrib(xmlDoc, xmlCircleEntity, "EntityType", ((int)EType.ECircle).ToString());
                                    CreateAttrib(xmlDoc, xmlCircleEntity, "Colour", entColour.ToString());
                                    CreateAttrib(xmlDoc, xmlCircleEntity, "Style", lineStyle.ToString());

                                    CreateAttrib(xmlDoc, xmlCircleEntity, "Point1_x", ((circle.Center.X - centrePoint.X) * scale).ToString());
                                    CreateAttrib(xmlDoc, xmlCircleEntity, "Point1_y", ((circle.Center.Y - centrePoint.Y) * scale).ToString());

                                    // Point2 is the point on the circle one radius along +X from
                                    // the centre. With a centre offset of (10, 5) and a radius of
                                    // 3 it is (13, 5), so the radius equals Point2_x minus
                                    // Point1_x.
                                    CreateAttrib(xmlDoc, xmlCircleEntity, "Point2_x", ((circle.Center.X - centrePoint.X + circle.Radius) * scale).ToString());
                                    CreateAttrib(xmlDoc, xmlCircleEntity, "Point2_y", ((circle.Center.Y - centrePoint.Y) * scale).ToString());
                                }
                                else if (entity is DBText)
                                {
                                    DBText text = (DBText)entity;

                                    // Text with an empty string produces no element at all.
                                    if (text.TextString.Length > 0)
                                    {
                                        XmlNode xmlTextEntity = xmlDoc.CreateElement("Entity");
                                        xmlEntity.AppendChild(xmlTextEntity);
                                        CreateAttrib(xmlDoc, xmlTextEntity, "EntityType", ((int)EType.EText).ToString());

                                        Point3d pnt = text.AlignmentPoint;

                                        // An alignment point of exactly (0, 0) is taken as unset,
                                        // and the insertion Position is written instead.
                                        if ((pnt.X == 0) && (pnt.Y == 0))
                                        {
                                            pnt = text.Position;
                                        }

                                        CreateAttrib(xmlDoc, xmlTextEntity, "Colour", entColour.ToString());
                                        CreateAttrib(xmlDoc, xmlTextEntity, "Point1_x", ((pnt.X - centrePoint.X) * scale).ToString());
                                        CreateAttrib(xmlDoc, xmlTextEntity, "Point1_y", ((pnt.Y - centrePoint.Y) * scale).ToString());

                                        CreateAttrib(xmlDoc, xmlTextEntity, "Text", text.TextString);
                                        // Height is scaled like the coordinates; WidthFactor is a
                                        // ratio and is written unscaled.
                                        CreateAttrib(xmlDoc, xmlTextEntity, "Height", (text.Height * scale).ToString());
                                        CreateAttrib(xmlDoc, xmlTextEntity, "WidthFactor", text.WidthFactor.ToString());

                                        // Rotation is stored in radians and written in degrees, so
                                        // a rotation of pi is written as 180.
                                        CreateAttrib(xmlDoc, xmlTextEntity, "Rotation", ((text.Rotation) * RadToDeg()).ToString());

                                        // Horizontal modes collapse to three codes: Left, Align
                                        // and Fit are 0, Center and Mid are 1, and Right is 2. A
                                        // mode not listed here writes no HorJust attribute.
                                        switch (text.HorizontalMode)
                                        {
                                            case TextHorizontalMode.TextLeft:
                                            case TextHorizontalMode.TextAlign:
                                            case TextHorizontalMode.TextFit:
                                                CreateAttrib(xmlDoc, xmlTextEntity, "HorJust", "0");
                                                break;
                                            case TextHorizontalMode.TextCenter:
                                            case TextHorizontalMode.TextMid:
                                                CreateAttrib(xmlDoc, xmlTextEntity, "HorJust", "1");
                                                break;
                                            case TextHorizontalMode.TextRight:
                                                CreateAttrib(xmlDoc, xmlTextEntity, "HorJust", "2");
                                                break;
                                        }

                                        // Vertical modes map the same way: Base and Bottom are 0,
                                        // middle is 1 and Top is 2. An unlisted mode writes no
                                        // VerJust attribute.
                                        switch (text.VerticalMode)
                                        {
                                            case TextVerticalMode.TextBase:
                                            case TextVerticalMode.TextBottom:
                                                CreateAttrib(xmlDoc, xmlTextEntity, "VerJust", "0");
                                                break;
                                            case TextVerticalMode.TextVerticalMid:
                                                CreateAttrib(xmlDoc, xmlTextEntity, "VerJust", "1");
                                                break;
                                            case TextVerticalMode.TextTop:
                                                CreateAttrib(xmlDoc, xmlTextEntity, "VerJust", "2");
                                                break;
                                        }

                                        using (TextStyleTableRecord ts = (TextStyleTableRecord)trans.GetObject(text.TextStyleId, OpenMode.ForRead))
                                        {
                                            // Font is the text style's font file name with .SHX
                                            // and .TTF removed. Replace matches case exactly, so
                                            // lower-case extensions stay. Bold and Italic are
                                            // written as the bool text True or False.
                                            CreateAttrib(xmlDoc, xmlTextEntity, "Font", ts.FileName.Replace(".SHX", "").Replace(".TTF", ""));
                                            CreateAttrib(xmlDoc, xmlTextEntity, "Bold", ts.Font.Bold.ToString());
                                            CreateAttrib(xmlDoc, xmlTextEntity, "Italic", ts.Font.Italic.ToString());
                                        }
                                    }
                                }
                                else if (entity is BlockReference)
                                {
                                    BlockReference bl = (BlockReference)entity;
                                    // Only QUANTUM_ORIGIN and QUANTUM_POLE references are expected
                                    // here, because ExplodeAll runs first and keeps just those two
                                    // names. Any other reference that is still present is reported
                                    // by type. QUANTUM_ORIGIN adds nothing to the XML, since
                                    // GetOriginPoint has already used its position.
                                    if ((bl.Name.ToUpper() != "QUANTUM_ORIGIN") && (bl.Name.ToUpper() != "QUANTUM_POLE"))
                                    {
                                        MessageBox.Show("Entity not supported - " + entity.GetType().ToString());
                                    }
                                    else
                                    {
                                        if ((bl.Name.ToUpper() == "QUANTUM_POLE") && !(bl.AttributeCollection == null))
                                        {
                                            // Each attribute on a pole block names one pole
                                            // through its text: L or R followed by a number, such
                                            // as L3 or R12, or a label starting with E.
                                            foreach (ObjectId objIDAtt in bl.AttributeCollection)
                                            {
                                                using (AttributeReference att = (AttributeReference)trans.GetObject(objIDAtt, OpenMode.ForRead))
                                                {
                                                    // Every attribute of one block uses the block's
                                                    // insertion point, not the attribute's own position.
                                                    Point3d pnt = bl.Position;
                                                    int pole;

                                                    // Empty text names no side; an L or R pole outside
                                                    // 0 to 42 has no place and is reported.
                                                    if (att.TextString.Length == 0)
                                                    {
                                                    }
                                                    else if ("LR".Contains(att.TextString.Substring(0, 1).ToUpper()) && !(int.TryParse(att.TextString.Substring(1), out pole) && pole >= 0 && pole < PoleLx.Length))
                                                    {
                                                        MessageBox.Show("Pole not supported - " + att.TextString);
                                                    }
                                                    else if (att.TextString.Substring(0, 1).ToUpper() == "L")
                                                    {
                                                        // TryParse has already accepted the number, so
                                                        // int.Parse cannot fail here. For example, L7 at
                                                        // insertion point (120, 30) stores PoleLx[7] = 120
                                                        // and PoleLy[7] = 30, and a later L7 overwrites it.
                                                        PoleLx[int.Parse(att.TextString.Substring(1))] = pnt.X;
                                                        PoleLy[int.Parse(att.TextString.Substring(1))] = pnt.Y;
                                                    }
                                                    else if (att.TextString.Substring(0, 1).ToUpper() == "R")
                                                    {
                                                        PoleRx[int.Parse(att.TextString.Substring(1))] = pnt.X;
                                                        PoleRy[int.Parse(att.TextString.Substring(1))] = pnt.Y;
                                                    }
                                                    else if (att.TextString.Substring(0, 1).ToUpper() == "E")
                                                    {
                                                        // Any label starting with E sets the E pole,
                                                        // whatever follows the letter. Labels starting with
                                                        // any other letter are ignored without a message.
                                                        PoleEx = pnt.X;
                                                        PoleEy = pnt.Y;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Entity not supported - " + entity.GetType().ToString());
                                }
                            }
                        }
                    }
                }
            }

            // xmlEntity is reused for the Poles element. Poles are written by number from 1 to 42,
            // with L before R for each number, and the E pole comes last with No fixed at 1.
            xmlEntity = xmlDoc.CreateElement("Poles");
            xmlComponent.AppendChild(xmlEntity);

            for (I = 1; I <= 42; I++)
            {
                if ((PoleLx[I] != 0) || (PoleLy[I] != 0))
                {
                    XmlNode xmlPole = xmlDoc.CreateElement("Pole");
                    xmlEntity.AppendChild(xmlPole);
                    CreateAttrib(xmlDoc, xmlPole, "Side", "L");
                    CreateAttrib(xmlDoc, xmlPole, "No", I.ToString());
                    CreateAttrib(xmlDoc, xmlPole, "X", (PoleLx[I] - centrePoint.X).ToString());
                    CreateAttrib(xmlDoc, xmlPole, "Y", (PoleLy[I] - centrePoint.Y).ToString());
                }

                if ((PoleRx[I] != 0) || (PoleRy[I] != 0))
                {
                    XmlNode xmlPole = xmlDoc.CreateElement("Pole");
                    xmlEntity.AppendChild(xmlPole);
                    CreateAttrib(xmlDoc, xmlPole, "Side", "R");
                    CreateAttrib(xmlDoc, xmlPole, "No", I.ToString());
                    CreateAttrib(xmlDoc, xmlPole, "X", (PoleRx[I] - centrePoint.X).ToString());
                    CreateAttrib(xmlDoc, xmlPole, "Y", (PoleRy[I] - centrePoint.Y).ToString());
                }

            }

            if ((PoleEx != 0) || (PoleEy != 0))
            {
                XmlNode xmlPole = xmlDoc.CreateElement("Pole");
                xmlEntity.AppendChild(xmlPole);
                CreateAttrib(xmlDoc, xmlPole, "Side", "E");
                CreateAttrib(xmlDoc, xmlPole, "No", "1");
                CreateAttrib(xmlDoc, xmlPole, "X", (PoleEx - centrePoint.X).ToString());
                CreateAttrib(xmlDoc, xmlPole, "Y", (PoleEy - centrePoint.Y).ToString());
            }

            // The whole document is written at once, and any existing file at filename is
            // replaced.
            xmlDoc.Save(filename);

        }



        /// <summary>
        /// Finds the point that exported coordinates are measured from. By default this is the
        /// centre of the bounding box of all non-block entities in model space. A QUANTUM_ORIGIN
        /// reference replaces it with its insertion point, and with several such references the
        /// last one met in model-space order wins. Nothing is committed.
        /// </summary>
        private static Point3d GetOriginPoint(Database db)
        {
            // A default Extents3d has both corners at (0, 0, 0). The first loop overwrites it
            // before any AddExtents, so the coordinate origin is not pulled into the box. If no
            // non-block entity gives extents, it stays at zero and the result is (0, 0, 0).
            Extents3d ext = new Extents3d();

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {

                // Open the Block table for read
                using (BlockTable blkTbl = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead))
                {

                    using (BlockTableRecord blkTblRcrd = (BlockTableRecord)trans.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite))
                    {

                        foreach (ObjectId objID in blkTblRcrd)
                        {

                            using (Entity entity = (Entity)trans.GetObject(objID, OpenMode.ForRead, false))
                            {
                                // Block references are left out of the box. In
                                // ExportQuantumComponent this runs before ExplodeAll, so geometry
                                // inside blocks does not count there; in ExportQuantumBreaker it
                                // runs after exploding.
                                if (!(entity is BlockReference))
                                {
                                    try
                                    {
                                        // The first entity whose GeometricExtents can be read
                                        // seeds the box and ends the loop. Entities that throw are
                                        // skipped by the empty catch.
                                        ext = entity.GeometricExtents;
                                        break;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                        }

                        foreach (ObjectId objID in blkTblRcrd)
                        {

                            using (Entity entity = (Entity)trans.GetObject(objID, OpenMode.ForRead, false))
                            {
                                if (!(entity is BlockReference))
                                {
                                    try
                                    {
                                        // Every readable entity is added, the seed included again,
                                        // which leaves the box unchanged for that one.
                                        ext.AddExtents(entity.GeometricExtents);
                                    }
                                    catch
                                    {
                                    }
                                }

                            }

                        }


                        // Midpoint of the box in X and Y, with Z forced to 0; for corners (0, 0)
                        // and (100, 40) it is (50, 20, 0).
                        Point3d origin = new Point3d(ext.MinPoint.X + ((ext.MaxPoint.X - ext.MinPoint.X) * 0.5), ext.MinPoint.Y + ((ext.MaxPoint.Y - ext.MinPoint.Y) * 0.5), 0);

                        foreach (ObjectId objID in blkTblRcrd)
                        {

                            using (Entity entity = (Entity)trans.GetObject(objID, OpenMode.ForRead, false))
                            {

                                if (entity is BlockReference)
                                {
                                    BlockReference bl = (BlockReference)entity;
                                    // The name is compared in upper case, so quantum_origin also
                                    // matches.
                                    if (bl.Name.ToUpper() == "QUANTUM_ORIGIN")
                                    {
                                        origin = bl.Position;
                                    }
                                }
                            }
                        }

                        return origin;

                    }
                }
            }
        }


        /// <summary>
        /// Public entry for a single component. It resolves the input DWG and output XML paths,
        /// asking only for the empty ones, and hands the chosen paths back through the ref
        /// parameters. Cancelling either dialog ends the call with nothing written.
        /// </summary>
        public static void ExportQuantumComponent(ref string loadFile, ref string saveFile)
        {
            if (LoadFile(ref loadFile, "AutoCAD Drawing (*.dwg)|*.dwg", "*.dwg") == DialogResult.OK)
            {
                // The suggested output name is the input file name minus its last four characters,
                // which assumes an extension such as .dwg, so pump.dwg suggests pump.
                if (SaveFile(ref saveFile, "XML File (*.xml)|*.xml", "*.xml", new FileInfo(loadFile).Name.Substring(0, new FileInfo(loadFile).Name.Length-4)) == DialogResult.OK)
                {
                    // Teigha database work runs inside a Services scope, which is disposed after
                    // the temporary file is removed.
                    using (new Teigha.Runtime.Services())
                    {
                        // The fixed temporary path is the same one ExportQuantumBreaker uses, so
                        // two exports running at once would share one file. Any old copy is
                        // removed first.
                        string tmpFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "QuantumTmp.dwg");

                        if (File.Exists(tmpFile)) File.Delete(tmpFile);

                        using (Database dbSource = new Database(false, false))
                        {
                            // The source is opened with read sharing and re-saved in AC1009 format
                            // to the temporary path, so every later step loads that copy and
                            // loadFile itself is not written.
                            dbSource.ReadDwgFile(loadFile, System.IO.FileShare.Read, true, "");
                            dbSource.SaveAs(tmpFile, DwgVersion.AC1009, false);
                        }

                        using (Database dbOrigin = new Database(false, false))
                        {
                            dbOrigin.ReadDwgFile(tmpFile, System.IO.FileShare.Read, true, "");
                            // The origin is taken before ExplodeAll, while blocks are still whole.
                            // Exploding changes only this in-memory database, which is not saved
                            // back.
                            Point3d OriginPt = GetOriginPoint(dbOrigin);
                            ExplodeAll(dbOrigin);
                            ExportComponent(dbOrigin, OriginPt, saveFile);
                        }


                        if (File.Exists(tmpFile)) File.Delete(tmpFile);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens model space. Every entity except QUANTUM_ORIGIN and QUANTUM_POLE references is
        /// exploded, its pieces are added to model space and the original is erased. Passes repeat
        /// until a pass splits nothing, so nested blocks are opened level by level. Changes are
        /// committed to the in-memory database only, and callers save it when they need it on disk.
        /// </summary>
        private static void ExplodeAll(Database db)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {

                // Open the Block table for read
                using (BlockTable blkTbl = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead))
                {

                    using (BlockTableRecord blkTblRcrd = (BlockTableRecord)trans.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite))
                    {

                        bool Repeat = true;

                        while (Repeat)
                        {

                            Repeat = false;

                            // Candidate ids are gathered first, so model space is not being
                            // enumerated while the second loop appends to it and erases from it.
                            List<ObjectId> ids = new List<ObjectId>();

                            foreach (ObjectId objID in blkTblRcrd)
                            {

                                using (Entity entity = (Entity)trans.GetObject(objID, OpenMode.ForRead, false))
                                {
                                    // Non-block entities are candidates too, so any entity that
                                    // Explode can split into pieces is flattened as well.
                                    if (!(entity is BlockReference))
                                    {
                                        ids.Add(objID);
                                    }
                                    else
                                    {

                                        BlockReference bl = (BlockReference)entity;
                                        if ((bl.Name.ToUpper() != "QUANTUM_ORIGIN") && (bl.Name.ToUpper() != "QUANTUM_POLE"))
                                        {
                                            ids.Add(objID);
                                        }
                                    }
                                }

                            }

                            foreach (ObjectId objID in ids)
                            {

                                using (Entity entity = (Entity)trans.GetObject(objID, OpenMode.ForWrite, false))
                                {
                                    using (DBObjectCollection dbObjects = new DBObjectCollection())
                                    {
                                        try
                                        {
                                            // The originals are erased only after their pieces are
                                            // appended, so geometry is never lost. An entity that
                                            // cannot be exploded stays unchanged because its error
                                            // is swallowed.
                                            entity.Explode(dbObjects);
                                            // Repeat is set only when something was split, so the
                                            // outer loop ends once every remaining entity either
                                            // explodes to nothing or throws.
                                            if (dbObjects.Count > 0)
                                            {
                                                foreach (Entity item in dbObjects)
                                                {
                                                    blkTblRcrd.AppendEntity(item);
                                                    trans.AddNewlyCreatedDBObject(item, true);
                                                }
                                                entity.Erase();
                                                Repeat = true;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }

                            }
                        }
                    }
                }

                // The commit keeps the exploded geometry for the later steps that read this same
                // database.
                trans.Commit();
            }
        }


        /// <summary>
        /// Public entry for a breaker. After the same path resolution and AC1009 copy as
        /// ExportQuantumComponent, the drawing is exploded and rotated by pi/2, then exported to a
        /// -L file. It is then rotated by a further pi and exported to a -R file, both with colour
        /// 2. saveFile supplies only the base name; no file is written at saveFile itself.
        /// </summary>
        public static void ExportQuantumBreaker(ref string loadFile, ref string saveFile)
        {
            if (LoadFile(ref loadFile, "AutoCAD Drawing (*.dwg)|*.dwg", "*.dwg") == DialogResult.OK)
            {
                if (SaveFile(ref saveFile, "XML File (*.xml)|*.xml", "*.xml", new FileInfo(loadFile).Name.Substring(0, new FileInfo(loadFile).Name.Length-4)) == DialogResult.OK)
                {

                    using (new Teigha.Runtime.Services())
                    {
                        string tmpFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "QuantumTmp.dwg");

                        if (File.Exists(tmpFile)) File.Delete(tmpFile);

                        using (Database dbSource = new Database(false, false))
                        {
                            dbSource.ReadDwgFile(loadFile, System.IO.FileShare.Read, true, "");
                            dbSource.SaveAs(tmpFile, DwgVersion.AC1009, false);
                        }

                        using (Database dbOrigin = new Database(false, false))
                        {
                            dbOrigin.ReadDwgFile(tmpFile, System.IO.FileShare.Read, true, "");
                            ExplodeAll(dbOrigin);
                            // Exploding, rotating and saving all happen before any export, so the
                            // -L file sees the drawing already turned by pi/2.
                            RotateEntities(dbOrigin, Math.PI / 2);
                            // Each stage saves to the same temporary file and the next stage
                            // reloads it, so every rotation builds on the one before.
                            dbOrigin.SaveAs(tmpFile, DwgVersion.AC1009, false);

                        }

                        using (Database dbLeft = new Database(false, false))
                        {
                            dbLeft.ReadDwgFile(tmpFile, System.IO.FileShare.Read, true, "");
                            Point3d OriginPt = GetOriginPoint(dbLeft);
                            // The name drops the last four characters of saveFile and appends
                            // -L.xml, so parts.xml becomes parts-L.xml.
                            ExportComponent(dbLeft, OriginPt, saveFile.Substring(0, saveFile.Length - 4) + "-L.xml", 2);

                            // A further half turn, pi/2 plus pi in total from the source, prepares
                            // the copy for the right-hand export; the -L file is already written
                            // by this point.
                            RotateEntities(dbLeft, Math.PI);

                            dbLeft.SaveAs(tmpFile, DwgVersion.AC1009, false);

                        }

                        using (Database dbRight = new Database(false, false))
                        {
                            dbRight.ReadDwgFile(tmpFile, System.IO.FileShare.Read, true, "");
                            // The origin is recomputed after the half turn, so the QUANTUM_ORIGIN
                            // position or box centre comes from the turned geometry.
                            Point3d OriginPt = GetOriginPoint(dbRight);
                            ExportComponent(dbRight, OriginPt, saveFile.Substring(0, saveFile.Length - 4) + "-R.xml", 2);
                        }

                        if (File.Exists(tmpFile)) File.Delete(tmpFile);
                    }
                }
            }
        }

        /// <summary>
        /// Rotates every model-space entity, QUANTUM_ORIGIN and QUANTUM_POLE references included,
        /// by angle radians about the Z axis through (0, 0, 0), and commits the change. The matrix
        /// has no translation part, so the drawing turns around (0, 0) rather than its own centre.
        /// The origin block and poles turn with the geometry, so their offsets stay consistent.
        /// </summary>
        private static void RotateEntities(Database db, double angle)
        {

            double sine = Math.Sin(angle);
            double cosine = Math.Cos(angle);

            // The sixteen values form a 4x4 matrix whose upper-left 2x2 block holds cos and sin,
            // while the Z and homogeneous parts are identity. At pi/2 cos is about 0 and sin is 1,
            // so X and Y swap with one sign change.
            double[] transMat = { cosine, sine, 0, 0, -sine, cosine, 0, 0, 0, 0, 1.0, 0, 0, 0, 0, 1.0 };

            Matrix3d mat = new Matrix3d(transMat);

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                using (BlockTable blkTbl = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead))
                {

                    using (BlockTableRecord blkTblRcrd = (BlockTableRecord)trans.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite))
                    {
                        foreach (ObjectId objID in blkTblRcrd)
                        {
                            using (Entity entity = (Entity)trans.GetObject(objID, OpenMode.ForWrite, false))
                            {
                                // Entities are opened for write so that TransformBy can change
                                // them in place.
                                entity.TransformBy(mat);
                            }
                        }
                    }
                }
                trans.Commit();
            }

        }


    }
}
