// Stand-in for the Mathematics library (LA and CS), which no registry serves.
using System;
using Mathematics.LA;

namespace Mathematics.LA
{
    public struct Vector3D
    {
        public static readonly Vector3D Zero = new Vector3D(0, 0, 0);

        public double X1;
        public double X2;
        public double X3;

        public Vector3D(double x1, double x2, double x3)
        {
            X1 = x1;
            X2 = x2;
            X3 = x3;
        }
    }
}

namespace Mathematics.CS
{
    public abstract class BaseSystem
    {
        protected Vector3D origin = Vector3D.Zero;

        public abstract string TypeName();

        // The local coordinates as Cartesian ones about the origin.
        protected abstract Vector3D ToCartesian(Vector3D local);

        public Vector3D LocalToGlobal(Vector3D local)
        {
            Vector3D global = ToCartesian(local);
            global.X1 += origin.X1;
            global.X2 += origin.X2;
            global.X3 += origin.X3;
            return global;
        }

        public void CopyParameters(ref BaseSystem system)
        {
            system.origin = origin;
        }
    }

    public class CartesianSystem : BaseSystem
    {
        public override string TypeName()
        {
            return "Cartesian";
        }

        protected override Vector3D ToCartesian(Vector3D local)
        {
            return local;
        }
    }

    // X1 radius, X2 angle about the X3 axis, X3 height.
    public class CylindricalSystem : BaseSystem
    {
        public override string TypeName()
        {
            return "Cylindrical";
        }

        protected override Vector3D ToCartesian(Vector3D local)
        {
            return new Vector3D(local.X1 * Math.Cos(local.X2), local.X1 * Math.Sin(local.X2), local.X3);
        }
    }

    // X1 radius, X2 angle about the X3 axis, X3 angle from the X3 axis.
    public class SphericalSystem : BaseSystem
    {
        public override string TypeName()
        {
            return "Spherical";
        }

        protected override Vector3D ToCartesian(Vector3D local)
        {
            double r = local.X1 * Math.Sin(local.X3);
            return new Vector3D(r * Math.Cos(local.X2), r * Math.Sin(local.X2), local.X1 * Math.Cos(local.X3));
        }
    }
}
