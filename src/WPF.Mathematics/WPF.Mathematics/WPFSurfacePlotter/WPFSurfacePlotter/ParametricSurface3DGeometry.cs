/*
 * Holds three parametric equations for the local coordinates X1, X2 and X3 in terms of the
 * variables u and v. Each equation is compiled through a shared Translator. A (u, v) pair is
 * turned into a global point through the current coordinate system. The u and v fields are the
 * translator's own variable objects, so GlobalPoint sets their values before calculating the
 * formulas that reference them.
 */
using System;
using Analytics;
using Analytics.Variables;
using Analytics.Formulae;
using Mathematics.CS;
using Mathematics.LA;

namespace WPFSurfacePlotter
{
    public class ParametricSurface3DGeometry
    {
        protected Translator translator;

        protected BaseSystem system;

        protected RealVariable u;
        protected RealVariable v;

        private string[] equations;
        private Formula[] formulae;

        protected void SetEquation(int index, string eq)
        {
            if (index < 0 || index > 2)
                throw new IndexOutOfRangeException("Equation index");

            // If either check fails, the previous equation and formula stay in place and nothing
            // is thrown.
            if (Syntax.Check(eq) && translator.CheckSyntax(eq))
            {
                formulae[index] = translator.BuildFormula(eq);
                equations[index] = eq;
            }
        }

        protected virtual void CreateDefaultData()
        {
            system = new CartesianSystem();

            translator = new Translator();
            translator.Add("u", 0d);
            translator.Add("v", 0d);
            // Kept as fields so GlobalPoint can set values without a lookup; the casts rely on Add
            // with a double creating a RealVariable.
            u = (RealVariable)translator.Variables["u"];
            v = (RealVariable)translator.Variables["v"];

            equations = new string[3];
            formulae = new Formula[3];
        }

        public ParametricSurface3DGeometry()
        {
            CreateDefaultData();
        }

        public string this[int index]
        {
            get
            {
                if (index < 0 || index > 2)
                    return null;

                return equations[index];
            }
            set
            {
                SetEquation(index, value);
            }
        }

        public Translator Translator
        {
            get
            {
                return translator;
            }
        }

        public void ChangeSystemType(BaseSystem s)
        {
            // A fresh instance of the chosen system's type receives the current system's
            // parameters via CopyParameters, so the passed instance itself is never stored.
            BaseSystem newSystem = (BaseSystem)Activator.CreateInstance(s.GetType());
            system.CopyParameters(ref newSystem);
            system = newSystem;
        }

        public Vector3D GlobalPoint(double u, double v)
        {
            Vector3D point = Vector3D.Zero;
            this.u.Value = u;
            this.v.Value = v;

            // An equation never set leaves its coordinate at 0; e.g. X1 = u, X2 = v and X3 unset
            // at u = 0.5, v = 0.2 give local (0.5, 0.2, 0) before LocalToGlobal.
            if (formulae[0] != null)
                point.X1 = (double)formulae[0].Calculate();
            if (formulae[1] != null)
                point.X2 = (double)formulae[1].Calculate();
            if (formulae[2] != null)
                point.X3 = (double)formulae[2].Calculate();
            return system.LocalToGlobal(point);
        }
    }
}
