using System;
using System.IO;
using System.Linq;
using System.Xml;
using QuantumConvertor;
using Xunit;

namespace QuantumPartsDesigner.Tests
{
    /// <summary>
    /// The library's exports, on small drawings written in the Teigha stand-in's text
    /// form (stubs/Teigha/DatabaseServices.cs), with both names given so no file dialog opens.
    /// </summary>
    public class ExporterTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "qpd-export-" + Guid.NewGuid().ToString("N"));

        public ExporterTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        delegate void Export(ref string drawing, ref string xml);

        /// <summary>Writes the drawing, exports it to part.xml (or part-L/-R.xml) and checks no message box came up.</summary>
        void Run(Export export, string drawing)
        {
            string dwg = Path.Combine(folder, "part.dwg"), xml = Path.Combine(folder, "part.xml");
            File.WriteAllText(dwg, drawing);
            var shown = TestSupport.AnswerMessageBoxes("OK");
            try
            {
                export(ref dwg, ref xml);
            }
            finally
            {
                TestSupport.StopAnswering();
            }
            Assert.Empty(shown);
        }

        /// <summary>Each Entity (or Pole) of the file as its attribute values, numbers rounded.</summary>
        string[] Rows(string file, string path)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(folder, file));
            return doc.SelectNodes(path).Cast<XmlNode>().Select(n => string.Join(" ", n.Attributes.Cast<XmlAttribute>().Select(a =>
            {
                double d;
                return double.TryParse(a.Value, out d) ? (Math.Round(d, 6) + 0.0).ToString() : a.Value;
            }))).ToArray();
        }

        [Fact]
        public void ComponentIsRelativeToTheOriginWithLayersResolvedAndBlocksExploded()
        {
            Run(Exporter.ExportQuantumComponent, @"
                LINETYPE DASHEDX2
                LAYER Dash 3 DASHEDX2
                BLOCK QUANTUM_ORIGIN
                END
                BLOCK COIL
                LINE 0 0 ByBlock 0 0 2 0
                END
                INSERT 0 7 ByLayer QUANTUM_ORIGIN 5 5 0
                LINE Dash 256 ByLayer 5 5 15 5
                INSERT 0 7 ByLayer COIL 20 20 90");

            // Type, colour, style, points: the ByLayer line takes the layer's colour 3 and DASHEDX2 (2);
            // the block's ByBlock line is turned a quarter to (20,20)-(20,22) and written as 7, continuous.
            Assert.Equal(new[] { "1 3 2 0 0 10 0", "1 7 0 15 15 15 17" }, Rows("part.xml", "//Entities/Entity"));
        }

        [Fact]
        public void ComponentWithoutOriginIsRelativeToTheCentreOfTheExtents()
        {
            // The arc's top (20,2) bounds the drawing: extents (0,0)-(22,2), centre (11,1).
            Run(Exporter.ExportQuantumComponent, @"
                LINE 0 1 Continuous 0 0 10 0
                ARC 0 1 Continuous 20 0 2 0 180");

            Assert.Equal(new[] { "1 1 0 -11 -1 -1 -1", "9 1 0 9 -1 11 -1 7 -1" }, Rows("part.xml", "//Entities/Entity"));
        }

        [Fact]
        public void PoleBlocksGiveLeftRightAndEPoles()
        {
            Run(Exporter.ExportQuantumComponent, @"
                BLOCK QUANTUM_POLE
                END
                LINE 0 1 Continuous 0 0 10 0
                INSERT 0 7 ByLayer QUANTUM_POLE 10 10 0
                ATTRIB R2
                INSERT 0 7 ByLayer QUANTUM_POLE 0 10 0
                ATTRIB L1
                INSERT 0 7 ByLayer QUANTUM_POLE 5 -5 0
                ATTRIB E");

            Assert.Equal(new[] { "L 1 -5 10", "R 2 5 10", "E 1 0 -5" }, Rows("part.xml", "//Poles/Pole"));
        }

        [Fact]
        public void BreakerWritesLeftTurnedAQuarterAndRightAFurtherHalfTurnInColour2()
        {
            Run(Exporter.ExportQuantumBreaker, @"
                BLOCK QUANTUM_ORIGIN
                END
                INSERT 0 7 ByLayer QUANTUM_ORIGIN 0 0 0
                LINE 0 1 Continuous 0 0 10 0
                TEXT 0 5 Continuous Standard 2 1 0 0 2.5 1 0 TextLeft TextBase Q1");

            // RotateEntities' matrix turns clockwise: (10,0) goes to (0,-10) on the left, (0,10) on the right.
            Assert.Equal(new[] { "1 2 0 0 0 0 -10", "6 2 1 -2 Q1 2.5 1 270 0 0 txt.shx False False" }, Rows("part-L.xml", "//Entities/Entity"));
            Assert.Equal(new[] { "1 2 0 0 0 0 10", "6 2 -1 2 Q1 2.5 1 90 0 0 txt.shx False False" }, Rows("part-R.xml", "//Entities/Entity"));
            Assert.False(File.Exists(Path.Combine(folder, "part.xml")));
        }
    }
}
