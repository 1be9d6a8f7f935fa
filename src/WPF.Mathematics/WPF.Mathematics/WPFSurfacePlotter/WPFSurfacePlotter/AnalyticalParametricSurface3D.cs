/*
 * Adapts a parametric geometry to a HelixToolkit parametric surface: each (u, v) pair passed to
 * Evaluate goes to the geometry, whose formulas and coordinate system give the vertex position,
 * and (u, v) is reused as the texture coordinate.
 */
using System.Windows;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Mathematics.LA;
using Mathematics.CS;

namespace WPFSurfacePlotter
{
    public class AnalyticalParametricSurface3D : ParametricSurface3D
    {
        private ParametricSurface3DGeometry geometry;

        public AnalyticalParametricSurface3D()
        {
            geometry = new ParametricSurface3DGeometry();
        }

        protected override Point3D Evaluate(double u, double v, out Point texCoord)
        {
            texCoord = new Point(u, v);
            // Returns the origin for any call that arrives before the constructor body has
            // assigned geometry.
            if (geometry == null)
                return new Point3D(0, 0, 0);
            // Fully qualified because Media3D also defines a Vector3D.
            Mathematics.LA.Vector3D vector = geometry.GlobalPoint(u, v);
            return new Point3D(vector.X1, vector.X2, vector.X3);
        }

        public bool CheckEquation(string eq)
        {
            if (geometry.Translator.CheckSyntax(eq) && null != geometry.Translator.BuildFormula(eq))
                return true;
            return false;
        }

        public void SetEquation(int index, string eq)
        {
            geometry[index] = eq;
        }

        public void ChangeSystemType(BaseSystem system)
        {
            if (geometry != null)
                geometry.ChangeSystemType(system);
        }
    }

}
