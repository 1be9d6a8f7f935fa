// Stand-in for HelixToolkit.Wpf, which no registry here serves: a plain 3D view with its
// lights and placeholders, the parametric surface mesh and the gradient brushes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// In this stub it is a plain Viewport3D with a fixed perspective camera and no mouse rotation
    /// or zoom, which the HelixToolkit viewport provides.
    /// </summary>
    public class HelixViewport3D : Viewport3D
    {
        public HelixViewport3D()
        {
            Camera = new PerspectiveCamera(new Point3D(6, 5, 4), new Vector3D(-6, -5, -4), new Vector3D(0, 0, 1), 45);
        }
    }

    public class DefaultLights : ModelVisual3D
    {
        public DefaultLights()
        {
            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(Color.FromRgb(80, 80, 80)));
            lights.Children.Add(new DirectionalLight(Colors.White, new Vector3D(-1, -2, -3)));
            lights.Children.Add(new DirectionalLight(Colors.Gray, new Vector3D(2, 1, 1)));
            Content = lights;
        }
    }

    /// <summary>
    /// Its body is empty in this stub, so it draws nothing, whereas the HelixToolkit class shows
    /// the coordinate axes.
    /// </summary>
    public class CoordinateSystemVisual3D : ModelVisual3D
    {
    }

    /// <summary>
    /// This stub only stores Normal, Width and Length and draws no lines, unlike the HelixToolkit
    /// class, which renders a grid from them.
    /// </summary>
    public class GridLinesVisual3D : ModelVisual3D
    {
        private Vector3D normal;
        private double width;
        private double length;

        public Vector3D Normal { get { return normal; } set { normal = value; } }

        public double Width { get { return width; } set { width = value; } }

        public double Length { get { return length; } set { length = value; } }
    }

    public abstract class ParametricSurface3D : ModelVisual3D
    {
        private Brush fill = Brushes.SteelBlue;

        public Brush Fill
        {
            get { return fill; }
            set
            {
                fill = value;
                UpdateModel();
            }
        }

        protected abstract Point3D Evaluate(double u, double v, out Point texCoord);

        // Samples u and v over [0, 1] on a grid of n by n cells, two triangles a cell.
        public void UpdateModel()
        {
            int n = 60;
            MeshGeometry3D mesh = new MeshGeometry3D();
            for (int i = 0; i <= n; i++)
                for (int j = 0; j <= n; j++)
                {
                    Point texCoord;
                    mesh.Positions.Add(Evaluate((double)i / n, (double)j / n, out texCoord));
                    mesh.TextureCoordinates.Add(texCoord);
                    if (i > 0 && j > 0)
                    {
                        int k = i * (n + 1) + j;
                        foreach (int index in new int[] { k - n - 2, k - n - 1, k, k - n - 2, k, k - 1 })
                            mesh.TriangleIndices.Add(index);
                    }
                }
            Material material = new DiffuseMaterial(fill);
            GeometryModel3D model = new GeometryModel3D(mesh, material);
            model.BackMaterial = material;
            Content = model;
        }
    }

    public static class GradientBrushes
    {
        public static readonly Brush Hue = Create(false, Colors.Red, Colors.Yellow, Colors.Lime, Colors.Cyan, Colors.Blue, Colors.Magenta, Colors.Red);
        public static readonly Brush HueStripes = Create(true, Colors.Red, Colors.Yellow, Colors.Lime, Colors.Cyan, Colors.Blue, Colors.Magenta);
        public static readonly Brush BlueWhiteRed = Create(false, Colors.Blue, Colors.White, Colors.Red);
        public static readonly Brush Rainbow = Create(false, Colors.Violet, Colors.Indigo, Colors.Blue, Colors.Green, Colors.Yellow, Colors.Orange, Colors.Red);
        public static readonly Brush RainbowStripes = Create(true, Colors.Violet, Colors.Indigo, Colors.Blue, Colors.Green, Colors.Yellow, Colors.Orange, Colors.Red);

        // Along u; stripes give each colour a band of its own.
        private static Brush Create(bool stripes, params Color[] colors)
        {
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.EndPoint = new Point(1, 0);
            for (int i = 0; i < colors.Length; i++)
            {
                if (stripes)
                {
                    brush.GradientStops.Add(new GradientStop(colors[i], (double)i / colors.Length));
                    brush.GradientStops.Add(new GradientStop(colors[i], (double)(i + 1) / colors.Length));
                }
                else
                    brush.GradientStops.Add(new GradientStop(colors[i], (double)i / (colors.Length - 1)));
            }
            return brush;
        }
    }
}
