/*
 * Tests for the surface geometry: equations go in through its indexer and points come back from
 * GlobalPoint, which the tests check against values worked out with Math. A faulty equation must
 * fail as a SyntaxException that gives the position of the fault, and it must leave the previous
 * equation in place. Coordinate systems are found by reflection, and the surface library file may
 * name only systems that were found and equations that are valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Analytics;
using Mathematics.CS;
using Mathematics.LA;
using NRTE;
using Xunit;

namespace WPFSurfacePlotter.Tests
{
    public class SurfaceTests
    {
        // The systems as MainWindow.UpdateSystems finds them, by TypeName.
        private static Dictionary<string, BaseSystem> FindSystems()
        {
            List<Type> types;
            int num = ClassFinder.FindAllDescendants(typeof(BaseSystem), out types);
            Dictionary<string, BaseSystem> systems = new Dictionary<string, BaseSystem>();
            // Abstract descendants are skipped because Activator cannot create them, and two
            // systems with the same TypeName would make Add throw.
            for (int i = 0; i < num; i++)
                if (!types[i].IsAbstract)
                {
                    BaseSystem system = (BaseSystem)ClassFinder.InstantiateClass(types[i]);
                    systems.Add(system.TypeName(), system);
                }
            return systems;
        }

        private static void AssertPoint(double x1, double x2, double x3, Vector3D point)
        {
            Assert.Equal(x1, point.X1, 12);
            Assert.Equal(x2, point.X2, 12);
            Assert.Equal(x3, point.X3, 12);
        }

        [Fact]
        public void PlotCalculatesTheEquations()
        {
            ParametricSurface3DGeometry geometry = new ParametricSurface3DGeometry();
            geometry[0] = "2*pi*u";
            geometry[1] = "ln(1+v)";
            geometry[2] = "u^2+sin(v)";

            AssertPoint(0, 0, 0, geometry.GlobalPoint(0, 0));
            // At u 0.5 and v 1, 2*pi*0.5 is pi, ln(1+1) is ln 2 and 0.5^2+sin(1) is 0.25+sin 1.
            AssertPoint(Math.PI, Math.Log(2), 0.25 + Math.Sin(1), geometry.GlobalPoint(0.5, 1));
        }

        [Fact]
        public void BadEquationsAreRefusedAtTheFault()
        {
            ParametricSurface3DGeometry geometry = new ParametricSurface3DGeometry();
            SyntaxException open = Assert.Throws<SyntaxException>(() => geometry.Translator.CheckSyntax("u*sin(v"));
            // The '(' at index 5 is never closed, so Syntax.Check reports it with Position2 left
            // at 0.
            Assert.Equal(5, open.Error.Position1);
            Assert.Equal(0, open.Error.Position2);
            Assert.Equal(1, Assert.Throws<SyntaxException>(() => geometry.Translator.CheckSyntax("u)")).Error.Position1);
            SyntaxException name = Assert.Throws<SyntaxException>(() => geometry.Translator.CheckSyntax("u+foo(v)"));
            // The unknown name foo starts at index 2 and ends at 2+3-1 = 4.
            Assert.Equal(2, name.Error.Position1);
            Assert.Equal(4, name.Error.Position2);
            Assert.Equal(2, Assert.Throws<SyntaxException>(() => geometry.Translator.CheckSyntax("u+")).Error.Position1);
            Assert.Throws<SyntaxException>(() => geometry.Translator.CheckSyntax(""));

            geometry[0] = "1/2";
            // The refused equation keeps "1/2", which gives 0.5 rather than integer 0 because the
            // Translator parses integers as doubles.
            Assert.Throws<SyntaxException>(() => geometry[0] = "2*(u");
            Assert.Equal("1/2", geometry[0]);
            Assert.Equal(0.5, geometry.GlobalPoint(1, 1).X1);
            // Setting index 3 throws, while reading it gives null.
            Assert.Throws<IndexOutOfRangeException>(() => geometry[3] = "u");
            Assert.Null(geometry[3]);
        }

        [Fact]
        public void SystemsTurnTheEquationsIntoTheirPoints()
        {
            Dictionary<string, BaseSystem> systems = FindSystems();
            Assert.Equal(new string[] { "Cartesian", "Cylindrical", "Spherical" }, new SortedSet<string>(systems.Keys));

            ParametricSurface3DGeometry geometry = new ParametricSurface3DGeometry();
            geometry[0] = "u";
            geometry[1] = "v";
            geometry[2] = "u+v";
            geometry.ChangeSystemType(systems["Cylindrical"]);
            // Cylindrical takes u = 2 as the radius, v = 1 as the angle and u+v = 3 as the height.
            AssertPoint(2 * Math.Cos(1), 2 * Math.Sin(1), 3, geometry.GlobalPoint(2, 1));
            geometry.ChangeSystemType(systems["Spherical"]);
            // Spherical reads that 3 as the angle from the axis, so the radius in the plane is 2
            // sin 3.
            AssertPoint(2 * Math.Sin(3) * Math.Cos(1), 2 * Math.Sin(3) * Math.Sin(1), 2 * Math.Cos(3), geometry.GlobalPoint(2, 1));
        }

        [Fact]
        public void LibrarySurfacesUseFoundSystemsAndValidEquations()
        {
            Dictionary<string, BaseSystem> systems = FindSystems();
            Translator translator = new ParametricSurface3DGeometry().Translator;
            string[] lines = File.ReadAllLines("Surfaces.txt");
            Assert.NotEmpty(lines);
            // Each surface takes five lines: its name, the TypeName of its system and its three
            // equations, and lines[k] labels a failed check.
            Assert.Equal(0, lines.Length % 5);
            for (int k = 0; k < lines.Length; k += 5)
            {
                Assert.True(systems.ContainsKey(lines[k + 1]), lines[k]);
                for (int i = 2; i < 5; i++)
                    Assert.True(translator.CheckSyntax(lines[k + i]));
            }
        }
    }
}
