/*
 * Main window of the surface plotter. It collects every non-abstract BaseSystem descendant found
 * through ClassFinder, a fixed set of gradient brushes and a library of named surfaces read from
 * Surfaces.txt, then fills the combo boxes and menus from them. Plotting reads three text boxes
 * whose Tag holds the equation index, checks each equation, hands it to surface1 and rebuilds the
 * model. Choosing a library entry fills the boxes and plots in one step, while the two combo boxes
 * change surface1 directly. _systems and _systemNames, like _brushes and _brushNames, are parallel
 * lists matched by index.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.IO;
using System.Reflection;
using Analytics;
using Analytics.Variables;
using Mathematics.LA;
using Mathematics.CS;
using Analytics.Functions;
using Analytics.Formulae;
using NRTE;
using HelixToolkit.Wpf;
using WPF.Themes;

namespace WPFSurfacePlotter
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		private List<BaseSystem> _systems;
		private List<string> _systemNames;
        private Dictionary<string, string[]> _surfaces;

		private List<Brush> _brushes;
		private List<string> _brushNames;
		
		private void UpdateSystems()
		{
			List<Type> systems;
			int num = ClassFinder.FindAllDescendants(typeof(BaseSystem), out systems);

			_systems = new List<BaseSystem>();
			// Abstract types are skipped because they cannot be instantiated, so _systems may hold
			// fewer entries than num.
			for(int i = 0; i < num; i++)
                if(!systems[i].IsAbstract)
                    _systems.Add((BaseSystem)ClassFinder.InstantiateClass(systems[i]));
			
			_systemNames = new List<string>();
			for(int i = 0; i < _systems.Count; i++)
				_systemNames.Add(_systems[i].TypeName());
		}
		private void UpdateBrushes()
		{
			_brushes = new List<Brush>();
			_brushes.Add(GradientBrushes.Hue);
			_brushes.Add(GradientBrushes.HueStripes);
			_brushes.Add(GradientBrushes.BlueWhiteRed);
			_brushes.Add(GradientBrushes.Rainbow);
			_brushes.Add(GradientBrushes.RainbowStripes);

			_brushNames = new List<string>();
			for(int i = 0; i < _brushes.Count; i++)
				_brushNames.Add("Brush " + i);
		}
		public List<string> SystemNames { get { return _systemNames; } }

		public List<string> BrushNames { get { return _brushNames; } }

		protected virtual void ProcessException(TextBox textBoxInput, Exception ex)
		{
			if(ex is AnalyticsException)
			{
				if(ex is SyntaxException)
				{
					SyntaxError error = (ex as SyntaxException).Error;
					// A non-positive Position2 marks a single spot, so only the caret moves;
					// otherwise the inclusive range is selected, e.g. 3 to 5 gives length 3.
					if(error.Position2 <= 0)
						textBoxInput.CaretIndex = error.Position1;
					else
					{
						textBoxInput.SelectionStart = error.Position1;
						textBoxInput.SelectionLength = error.Position2 - error.Position1 + 1;
					}

					textBoxInput.Focus();
				}
			}
			// Every exception, syntax-related or not, ends up as the message in textBoxOutput.
			textBoxOutput.Text = ex.Message;
		}
		private bool SetEquation(TextBox textBoxInput)
		{
			bool Succeeded = false;
			string str = textBoxInput.Text;

			try
			{
				// A false result without an exception leaves Succeeded false and prints nothing.
				if(surface1.CheckEquation(str))
				{
					// Tag is expected to be 0, 1 or 2; a parse failure is caught below like any
					// other error.
					int equationIndex = Int32.Parse((string)textBoxInput.Tag);
					surface1.SetEquation(equationIndex, str);
					Succeeded = true;
				}
			}
			catch(Exception ex)
			{
				ProcessException(textBoxInput, ex);
			}
			return Succeeded;
		}
		private void SetEquations()
		{
			textBoxOutput.Text = "";
			// Equations are set in the order X1, X2, X3, and the first failure stops the rest so
			// its message stays visible.
			if(SetEquation(textBoxX1))
			{
				if(SetEquation(textBoxX2))
					SetEquation(textBoxX3);
			}
			// The model is rebuilt even after a failure, using whatever formulas were accepted
			// earlier.
			surface1.UpdateModel();
		}
        private void LoadLibrary(string path)
        {
            if (!File.Exists(path))
                return;

            List<string> lines = new List<string>();

            using (StreamReader reader = new StreamReader(path))
            {
                string str;
                while ((str = reader.ReadLine()) != null)
                    lines.Add(str);
            }

            int num = lines.Count / 5;
            for (int i = 0, k = 0; i < num; i++, k += 5)
            {
                string name = lines[k];
                // A duplicate name keeps the first record.
                if (!_surfaces.ContainsKey(name))
                    _surfaces.Add(name, new string[] { lines[k + 1], lines[k + 2], lines[k + 3], lines[k + 4] });
            }
        }
        private void UpdateLibraryMenu()
        {
            menuLibrary.Items.Clear();
            MenuItem item;
            foreach (string header in _surfaces.Keys)
            {
                item = new MenuItem();
                item.Header = header;
                item.Click += new RoutedEventHandler(menuLibrary_Click);
                menuLibrary.Items.Add(item);
            }
        }

		private void LoadReq()
		{
			string[] reqFiles = new string[] { "Analytics.Real", "Analytics.Derivatives" };
			foreach(string path in reqFiles)
			{
				try
				{
					// Load failures are swallowed so the window still opens; these loads run
					// before UpdateSystems searches for types.
					Assembly.Load(path);
				}
				catch(Exception)
				{
				}
			}
		}
		public MainWindow()
		{
			LoadReq();

			InitializeComponent();

            // Must exist before LoadLibrary adds to it.
            _surfaces = new Dictionary<string, string[]>();

			UpdateSystems();
			comboBoxSystem.DataContext = this;

			UpdateBrushes();
			comboBoxBrush.DataContext = this;

            LoadLibrary("Surfaces.txt");

            UpdateLibraryMenu();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			string[] themeStrings = ThemeManager.GetThemes();
			menuView.Items.Clear();
			for(int i = 0; i < 10; i++)
				if(themeStrings[i] != "DavesGlossyControls")
				{
					// Theme names are split into words for the header; menuView_Click strips the
					// spaces to get the theme name back.
					string str = ClassUtilities.DividedByWords(themeStrings[i]);
					MenuItem item = new MenuItem();
					item.Header = str;
					item.Click += new RoutedEventHandler(menuView_Click);
					menuView.Items.Add(item);
				}
			ThemeManager.ApplyTheme(Application.Current, themeStrings[1]);
		}
		private void menuView_Click(object sender, RoutedEventArgs e)
		{
			MenuItem menu = sender as MenuItem;
			if(menu != null)
			{
				string header = menu.Header.ToString();
				string themeName = header.Replace(" ", "");
				ThemeManager.ApplyTheme(Application.Current, themeName);
			}
		}
		private void MenuItem_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
		private void buttonPlot_Click(object sender, RoutedEventArgs e)
		{
            SetEquations();
		}
		private void comboBoxSystem_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if(e.AddedItems != null && e.AddedItems.Count == 1)
			{
				string str = e.AddedItems[0] as string;
				if(str != null)
				{
					// Maps the chosen name back to its system through the parallel lists; a
					// duplicate name resolves to its first entry.
					int index = _systemNames.IndexOf(str);
					if(index >= 0)
					{
						BaseSystem system = _systems[index];
						surface1.ChangeSystemType(system);
						surface1.UpdateModel();
					}
				}
			}
		}

        private void menuLibrary_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item != null)
            {
                string header = item.Header as string;
                string[] param;
                if (header != null && _surfaces.TryGetValue(header, out param))
                {
                    // param[0] must match a name in _systemNames; selecting it raises
                    // comboBoxSystem_SelectionChanged when it differs from the current item.
                    comboBoxSystem.SelectedItem = param[0];
                    textBoxX1.Text = param[1];
                    textBoxX2.Text = param[2];
                    textBoxX3.Text = param[3];

                    SetEquations();
                }
            }
        }

		private void comboBoxBrush_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			int index = comboBoxBrush.SelectedIndex;
			// A SelectedIndex of -1 means no selection and leaves Fill unchanged.
			if(index >= 0)
				surface1.Fill = _brushes[index];
		}
	}
}
