// Stand-in for the Analytics library, which no registry serves: it checks formulas and
// hands their parsing and calculation on to the Flee package.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Flee.PublicTypes;
using Analytics.Formulae;
using Analytics.Functions;
using Analytics.Variables;

namespace Analytics
{
    public class AnalyticsException : Exception
    {
        public AnalyticsException(string message)
            : base(message)
        {
        }
    }

    public class SyntaxError
    {
        private int position1;
        private int position2;

        public SyntaxError(int position1, int position2)
        {
            this.position1 = position1;
            this.position2 = position2;
        }

        public int Position1 { get { return position1; } }

        public int Position2 { get { return position2; } }
    }

    public class SyntaxException : AnalyticsException
    {
        private SyntaxError error;

        public SyntaxException(string message, int position1, int position2)
            : base(message)
        {
            error = new SyntaxError(position1, position2);
        }

        public SyntaxError Error { get { return error; } }
    }

    public static class Syntax
    {
        public static bool Check(string formula)
        {
            Stack<int> open = new Stack<int>();
            for (int i = 0; i < formula.Length; i++)
            {
                if (formula[i] == '(')
                    open.Push(i);
                else if (formula[i] == ')')
                {
                    if (open.Count == 0)
                        throw new SyntaxException("Unmatched ')'", i, 0);
                    open.Pop();
                }
            }
            if (open.Count > 0)
                throw new SyntaxException("Unmatched '('", open.Pop(), 0);
            return true;
        }
    }

    public class Translator
    {
        private ExpressionContext context;
        private Dictionary<string, RealVariable> variables;

        public Translator()
        {
            context = new ExpressionContext();
            context.Options.IntegersAsDoubles = true;
            context.Options.ParseCulture = CultureInfo.InvariantCulture;
            context.Imports.AddType(typeof(Math));
            context.Imports.AddType(typeof(StandardFunctions));
            variables = new Dictionary<string, RealVariable>();
        }

        public Dictionary<string, RealVariable> Variables { get { return variables; } }

        public void Add(string name, double value)
        {
            context.Variables[name] = value;
            variables[name] = new RealVariable(context.Variables, name);
        }

        public bool CheckSyntax(string formula)
        {
            Compile(formula);
            return true;
        }

        public Formula BuildFormula(string formula)
        {
            return new Formula(Compile(formula));
        }

        private IGenericExpression<double> Compile(string formula)
        {
            Syntax.Check(formula);
            try
            {
                return context.CompileGeneric<double>(formula);
            }
            catch (ExpressionCompileException ex)
            {
                // Flee tells the column of a syntax error, and quotes an unknown name.
                Match column = Regex.Match(ex.Message, "column: (\\d+)$");
                if (column.Success)
                    throw new SyntaxException(ex.Message, int.Parse(column.Groups[1].Value) - 1, 0);
                string[] parts = ex.Message.Split('\'', '(');
                Match name = Regex.Match(formula, "\\b" + Regex.Escape(parts.Length > 1 ? parts[1] : "") + "\\b", RegexOptions.IgnoreCase);
                throw new SyntaxException(ex.Message, name.Index, name.Index + name.Length - 1);
            }
        }
    }
}

namespace Analytics.Variables
{
    public class RealVariable
    {
        private VariableCollection variables;
        private string name;

        internal RealVariable(VariableCollection variables, string name)
        {
            this.variables = variables;
            this.name = name;
        }

        public double Value
        {
            get { return (double)variables[name]; }
            set { variables[name] = value; }
        }
    }
}

namespace Analytics.Formulae
{
    public class Formula
    {
        private IGenericExpression<double> expression;

        internal Formula(IGenericExpression<double> expression)
        {
            this.expression = expression;
        }

        public object Calculate()
        {
            return expression.Evaluate();
        }
    }
}

namespace Analytics.Functions
{
    // Functions beyond System.Math that the translator imports.
    public static class StandardFunctions
    {
        public static double Ln(double x)
        {
            return Math.Log(x);
        }
    }
}
