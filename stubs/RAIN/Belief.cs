// Stands in for RAIN.Belief: the action context's variables and the Expression/ExpressionParser that read them.
namespace RAIN.Belief {
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	public class ActionContext {
		public readonly Dictionary<string, float> variables = new Dictionary<string, float>();
	}

	public class Expression {
		private readonly Func<ActionContext, float> value;
		internal Expression(Func<ActionContext, float> value) { this.value = value; }
		public float Evaluate(float deltaTime, ActionContext context) { return value(context); }
	}

	// Numbers and context variables with + - * /, unary minus and brackets.
	public static class ExpressionParser {
		public static Expression Parse(string text) {
			Reader r = new Reader { s = text };
			Func<ActionContext, float> e = r.Sum();
			if (r.Peek() != '\0') throw new FormatException("Unexpected '" + text.Substring(r.p) + "' in " + text);
			return new Expression(e);
		}

		private class Reader {
			public string s;
			public int p;

			public char Peek() {
				while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
				return p < s.Length ? s[p] : '\0';
			}

			public Func<ActionContext, float> Sum() {
				Func<ActionContext, float> l = Product();
				for (char op; (op = Peek()) == '+' || op == '-'; ) {
					p++;
					Func<ActionContext, float> a = l, b = Product();
					l = op == '+' ? c => a(c) + b(c) : c => a(c) - b(c);
				}
				return l;
			}

			private Func<ActionContext, float> Product() {
				Func<ActionContext, float> l = Atom();
				for (char op; (op = Peek()) == '*' || op == '/'; ) {
					p++;
					Func<ActionContext, float> a = l, b = Atom();
					l = op == '*' ? c => a(c) * b(c) : c => a(c) / b(c);
				}
				return l;
			}

			private Func<ActionContext, float> Atom() {
				char ch = Peek();
				int start = p;
				if (ch == '-') { p++; Func<ActionContext, float> e = Atom(); return c => -e(c); }
				if (ch == '(') {
					p++;
					Func<ActionContext, float> e = Sum();
					if (Peek() != ')') throw new FormatException("Missing ')' in " + s);
					p++;
					return e;
				}
				if (char.IsDigit(ch) || ch == '.') {
					while (p < s.Length && (char.IsDigit(s[p]) || s[p] == '.')) p++;
					float v = float.Parse(s.Substring(start, p - start), CultureInfo.InvariantCulture);
					return c => v;
				}
				if (char.IsLetter(ch) || ch == '_') {
					while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '_')) p++;
					string name = s.Substring(start, p - start);
					return c => c.variables.TryGetValue(name, out float v) ? v : throw new KeyNotFoundException("No variable " + name);
				}
				throw new FormatException("Unexpected " + (ch == '\0' ? "end" : "'" + ch + "'") + " in " + s);
			}
		}
	}
}
